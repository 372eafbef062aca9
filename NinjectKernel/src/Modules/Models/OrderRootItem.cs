/*
 * An in-memory implementation of IOrderRootItem that represents one line of an order. Price,
 * Amount, ResultSum, Status, the deletion flag and the product are plain settable values.
 * Order.Items creates instances of this class when it generates its random list.
 */
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors.Stubs;
using System;
using System.Collections.Generic;

namespace NinjectKernel.Modules.Models
{
    /// <summary>
    /// The class is internal, and Order creates it only by way of the random generator in
    /// Order.Items.
    /// </summary>
    class OrderRootItem : IOrderRootItem
    {
        public IOrderGuestItem Guest => throw new NotImplementedException();

        /// <summary>
        /// PrintTime is null until set, and nothing ties it to Status.
        /// </summary>
        public DateTime? PrintTime { get; set; }

        public OrderItemStatus Status { get; set; }

        /// <summary>
        /// Deleted is separate from Status, so a deleted item keeps whatever status was last
        /// assigned.
        /// </summary>
        public bool Deleted { get; set; }

        public IDeletionMethod DeletionMethod => throw new NotImplementedException();

        public IUser Waiter => throw new NotImplementedException();

        public Guid Id { get; set; }

        /// <summary>
        /// Product is null until assigned, so callers should check it before reading Product.Name
        /// or Product.Price.
        /// </summary>
        public IProduct Product { get; set; }

        /// <summary>
        /// Nothing copies this from Product.Price, so the item's price and the product's price can
        /// differ.
        /// </summary>
        public decimal Price { get; set; }

        public decimal Cost => throw new NotImplementedException();

        public decimal? OpenPrice => throw new NotImplementedException();

        public bool PricePredefined => throw new NotImplementedException();

        /// <summary>
        /// ResultSum is not computed from Price and Amount; for example, Price 150 and Amount 2
        /// leave ResultSum at 0 until a caller sets it, not at 300.
        /// </summary>
        public decimal ResultSum { get; set; }

        public decimal? TaxPercent => throw new NotImplementedException();

        public IReadOnlyList<IOrderModifierItem> AssignedModifiers => throw new NotImplementedException();

        public IReadOnlyList<IFixedSimpleModifier> AvailableSimpleModifiers => throw new NotImplementedException();

        public IReadOnlyList<IFixedGroupModifier> AvailableGroupModifiers => throw new NotImplementedException();

        /// <summary>
        /// Amount is a decimal, so fractional quantities such as 0.5 can be stored.
        /// </summary>
        public decimal Amount { get; set; }

        public DateTime? CookingStartTime => throw new NotImplementedException();

        public DateTime? CookingFinishTime => throw new NotImplementedException();

        public TimeSpan? CookingTime => throw new NotImplementedException();

        public DateTime? ServeTime => throw new NotImplementedException();

        public IOrderCookingItemComment Comment => throw new NotImplementedException();

        public OrderItemCourse Course => throw new NotImplementedException();

        public IProductSize Size => throw new NotImplementedException();

        public IRestaurantSection Kitchen => throw new NotImplementedException();

        public string ProductCustomName => throw new NotImplementedException();

        public bool IsPricePredefined => throw new NotImplementedException();

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotImplementedException();
        }
    }
}
