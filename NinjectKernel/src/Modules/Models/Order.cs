/*
 * An in-memory implementation of the front API's IOrder interface that keeps order data in
 * settable properties. Callers assign the totals, status, timestamps, numbers and flags directly,
 * and nothing in the class derives one value from another. Line items come from Items, which
 * generates a fresh list of OrderRootItem objects through PeanutButter's RandomValueGen on every
 * read.
 */
using PeanutButter.RandomGenerators;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors.Stubs;
using System;
using System.Collections.Generic;

namespace NinjectKernel.Modules.Models
{
    /// <summary>
    /// Without an access modifier the class is internal, so only code in this assembly can create
    /// it; other code sees it through IOrder.
    /// </summary>
    class Order : IOrder
    {
        /// <summary>
        /// FullSum and ResultSum are plain stored values: setting FullSum leaves ResultSum
        /// unchanged, and neither is recalculated from Items or discounts.
        /// </summary>
        public decimal FullSum { get; set; }

        public decimal ResultSum { get; set; }

        public IReadOnlyList<IDiscountItem> Discounts => throw new NotImplementedException();

        public IReadOnlyList<Guid> CustomerIds => throw new NotImplementedException();

        public IReadOnlyList<IOrderGuestItem> Guests => throw new NotImplementedException();

        /// <summary>
        /// The getter builds a new random list on every read, so two reads can return different
        /// items and counts; keep one read in a local variable if the same items are needed twice.
        /// A List&lt;OrderRootItem&gt; converts to IReadOnlyList&lt;IOrderRootItem&gt; because
        /// IReadOnlyList is covariant and OrderRootItem implements IOrderRootItem.
        /// </summary>
        public IReadOnlyList<IOrderRootItem> Items => RandomValueGen.GetRandom<List<OrderRootItem>>();

        public IReadOnlyList<IPaymentItem> Payments => throw new NotImplementedException();

        public IReadOnlyList<IPaymentItem> Donations => throw new NotImplementedException();

        /// <summary>
        /// Status is set independently of the timestamps below; assigning CloseTime does not change
        /// it.
        /// </summary>
        public OrderStatus Status { get; set; }

        public DateTime OpenTime { get; set; }

        /// <summary>
        /// BillTime and CloseTime stay null until set, and nothing checks that they come after
        /// OpenTime.
        /// </summary>
        public DateTime? BillTime { get; set; }

        public DateTime? CloseTime { get; set; }

        public int? FiscalChequeNumber { get; set; }

        public int Number { get; set; }

        public IReadOnlyList<ITable> Tables => throw new NotImplementedException();

        public IUser Waiter => throw new NotImplementedException();

        public IUser Cashier => throw new NotImplementedException();

        public bool IsBanquetOrder { get; set; }

        /// <summary>
        /// This sum is stored as given and is not computed from any list of payments.
        /// </summary>
        public decimal ProcessedPaymentsSum { get; set; }

        public int EstimatedGuestsCount { get; set; }

        public IOrderType OrderType => throw new NotImplementedException();

        public string OriginName { get; set; }

        public DateTime? PricingTime { get; set; }

        public IReadOnlyList<IOrderCombo> Combos => throw new NotImplementedException();

        public IIikoCard51OrderInfo IikoCard51Info => throw new NotImplementedException();

        public bool WasPrepaid { get; set; }

        public bool IsTopCookingPriority { get; set; }

        public int CookingPriority { get; set; }

        public IPriceCategory PriceCategory => throw new NotImplementedException();

        /// <summary>
        /// Revision does not increase when other properties change; callers must set it themselves.
        /// </summary>
        public int Revision { get; set; }

        /// <summary>
        /// Id is Guid.Empty until a caller assigns it, so two new orders compare equal by Id.
        /// </summary>
        public Guid Id { get; set; }

        public IReadOnlyList<IAppliedDiscountItem> AppliedDiscounts => throw new NotImplementedException();

        public int RepeatBillNumber => throw new NotImplementedException();

        public string Comment => throw new NotImplementedException();

        public string TabName => throw new NotImplementedException();

        public Guid? StornedOrderId => throw new NotImplementedException();

        public Guid LastChangedTerminalId => throw new NotImplementedException();

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotImplementedException();
        }
    }
}
