/*
 * An in-memory implementation of IProduct that stores a product's names, price, number and Id in
 * settable properties. Order items point to it through OrderRootItem.Product, but the item keeps
 * its own price rather than reading it from here.
 */
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NinjectKernel.Modules.Models
{
    class Product : IProduct
    {
        /// <summary>
        /// Name and FullName are stored separately, and FullName is never built from Name.
        /// </summary>
        public string Name { get; set; }

        public string FullName { get; set; }

        public string Description => throw new NotImplementedException();

        public string ForeignName => throw new NotImplementedException();

        public string DescriptionForeign => throw new NotImplementedException();

        public string KitchenName => throw new NotImplementedException();

        public decimal FoodValueFat => throw new NotImplementedException();

        public decimal FoodValueProtein => throw new NotImplementedException();

        public decimal FoodValueCarbohydrate => throw new NotImplementedException();

        public decimal FoodValueCaloricity => throw new NotImplementedException();

        /// <summary>
        /// Changing this price does not update OrderRootItem.Price on items that already refer to
        /// the product.
        /// </summary>
        public decimal Price { get; set; }

        public bool CanSetOpenPrice => throw new NotImplementedException();

        public ProductType Type => throw new NotImplementedException();

        public IProductCategory Category => throw new NotImplementedException();

        public bool IsActive => throw new NotImplementedException();

        public int MenuIndex => throw new NotImplementedException();

        /// <summary>
        /// Number is a string, so leading zeros are kept: "007" stays "007" and is not read as 7.
        /// </summary>
        public string Number { get; set; }

        public TimeSpan? ExpirationTime => throw new NotImplementedException();

        public IProductScale Scale => throw new NotImplementedException();

        public ICompoundItemTemplate Template => throw new NotImplementedException();

        public decimal? TaxPercent => throw new NotImplementedException();

        public string MeasuringUnitName => throw new NotImplementedException();

        public RateSchedule RateSchedule => throw new NotImplementedException();

        public Color? BackgroundColor => throw new NotImplementedException();

        public string FastCode => throw new NotImplementedException();

        public Color? FontColor => throw new NotImplementedException();

        public bool HasMenuImage => throw new NotImplementedException();

        /// <summary>
        /// Id is Guid.Empty until set, so two new products share the same Id.
        /// </summary>
        public Guid Id { get; set; }

        public OrderItemCourse DefaultCourse => throw new NotImplementedException();

        public bool ImmediateCookingStart => throw new NotImplementedException();

        public IReadOnlyList<IBarcodeContainer> BarcodeContainers => throw new NotImplementedException();

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotImplementedException();
        }
    }
}
