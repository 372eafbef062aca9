// Stand-in for the point-of-sale front's plugin API: the data types this plug-in names. Members
// are those the plug-in reads; the rest of the front's data model is left out.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders
{
    public enum OrderStatus { New, Bill, Closed, Deleted }

    public enum OrderItemStatus { Added, PrintedNotCooking, CookingStarted, CookingCompleted, Served }

    public interface IOrder : IOrderStub
    {
        int Number { get; }

        OrderStatus Status { get; }

        decimal ResultSum { get; }

        IReadOnlyList<IOrderRootItem> Items { get; }

        IReadOnlyList<IPaymentItem> Payments { get; }

        Guid LastChangedTerminalId { get; }
    }

    public interface IDeliveryOrder : IOrder, IDeliveryOrderStub
    {
        bool HasProblem { get; }

        DateTime ExpectedDeliverTime { get; }
    }

    public interface IOrderCookingItem
    {
        Guid Id { get; }

        OrderItemStatus Status { get; }

        DateTime? PrintTime { get; }

        DateTime? CookingStartTime { get; }
    }

    public interface IOrderRootItem : IOrderCookingItem
    {
    }

    public interface IOrderProductItem : IOrderRootItem
    {
        IProduct Product { get; }

        decimal Amount { get; }

        decimal ResultSum { get; }
    }

    public interface IDiscountType { }
    public interface IDiscountItem { }
    public interface IAppliedDiscountItem { }
    public interface IDiscountCard { }
    public interface IDeletionMethod { }
    public interface IDeliveryCancelCause { }
    public interface IDonationType { }
    public interface IFixedGroupModifier { }
    public interface IFixedSimpleModifier { }
    public interface IIikoCard51OrderInfo { }
    public interface IMarketingSource { }
    public interface IOrderCombo { }
    public interface IOrderCookingItemComment { }
    public interface IOrderGuestItem { }
    public interface IOrderModifierItem { }
    public interface IOrderServiceItem { }
    public interface IOrderType { }
    public interface IPastOrder { }
    public interface IPriceCategory { }
    public interface IReserve { }
    public interface ISelectiveDiscountItemSettings { }
    public interface ISurveyItem { }
    public interface ITable { }
    public enum ReserveCancelReason { }
}

namespace Resto.Front.Api.Data.Payments
{
    public enum PaymentTypeKind { Cash, Card, Credit, AccountReceivable, External }

    public interface IPaymentType
    {
        Guid Id { get; }

        string Name { get; }

        PaymentTypeKind Kind { get; }
    }

    public interface IPaymentItem
    {
        Guid Id { get; }

        decimal Sum { get; }

        IPaymentType Type { get; }
    }

    public interface IPaymentItemAdditionalData { }
}

namespace Resto.Front.Api.Data.Assortment
{
    public enum OrderItemCourse { }
    /// <summary>
    /// ProductType has no members here, unlike the front's enum, which names the kinds of product;
    /// only its default zero value exists in this stub.
    /// </summary>
    public enum ProductType { }

    public interface IProduct
    {
        Guid Id { get; }

        decimal? TaxPercent { get; }
    }

    public interface IAllergenGroup { }
    public interface IBarcodeContainer { }
    public interface ICompoundItemTemplate { }
    public interface IGroupModifier { }
    public interface IProductCategory { }
    public interface IProductGroup { }
    public interface IProductScale { }
    public interface IProductSize { }
    public interface IQuickMenuPage { }
    public interface IRemovalType { }
    public interface ISimpleModifier { }
    public interface ITemplatedModifierParams { }
    public class HierarchicalMenu { }
    public class RateSchedule { }
}

namespace Resto.Front.Api.Data.Kitchen
{
    public enum KitchenOrderItemProcessingStatus { Idle, Processing1, Processing2, Processing3, Processing4, Processed, Served }

    public interface IKitchenOrder
    {
        Guid BaseOrderId { get; }

        IReadOnlyList<IKitchenOrderCookingItem> Items { get; }
    }

    public interface IKitchenOrderCookingItem { }

    public interface IKitchenOrderProductItem : IKitchenOrderCookingItem
    {
        IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; }
    }

    public interface IKitchenOrderCompoundItem : IKitchenOrderCookingItem
    {
        IReadOnlyList<IKitchenOrderModifierItem> CommonModifiers { get; }

        IKitchenOrderCompoundItemComponent PrimaryComponent { get; }

        IKitchenOrderCompoundItemComponent SecondaryComponent { get; }
    }

    public interface IKitchenOrderCompoundItemComponent
    {
        IReadOnlyList<IKitchenOrderModifierItem> Modifiers { get; }
    }

    public interface IKitchenOrderModifierItem
    {
        bool IsSeparate { get; }

        bool Deleted { get; }
    }

    public class KitchenStatusInfo { }
}

namespace Resto.Front.Api.Data.Organization
{
    public interface ITerminal
    {
        Guid Id { get; }
    }

    public interface IConception { }
    public interface IDeliverySettings { }
    public interface IDeliveryTerminalWorkload { }
    public interface IFrontDeliverySettings { }
    public interface IHostTerminalSettings { }
    public interface IPointOfSale { }
    public interface IRestaurant { }
    public interface ITerminalsGroup { }
    public interface ITransportSettings { }
}

namespace Resto.Front.Api.Data.Organization.Sections
{
    public interface IRestaurantSection { }
    public interface ISectionSchema { }
}

namespace Resto.Front.Api.Data.Security
{
    public enum PermissionsCheckMode { }
    public interface ICredentials { }
    public interface IRole { }
    public interface IUser { }
}

namespace Resto.Front.Api.Data.Print
{
    public enum PrinterSelectionMode { ByOrderType }

    public class Document
    {
        public XElement Markup { get; set; }
    }

    public interface IPrinterRef { }
    public class TextDocumentExtensions { }
}

namespace Resto.Front.Api.Data.Brd
{
    [Flags]
    public enum ClientFields { Name = 1, Phone = 2, Email = 4, Barcode = 8, MagneticCardNumber = 16, CustomCardNumber = 32 }

    public enum StreetFields { Name = 1 }

    public interface ICity { }
    public interface IClient { }
    public interface IRegion { }
    public interface IStreet { }
}

namespace Resto.Front.Api.Data.Common
{
    public struct VoidValue { }
    public interface ICafeSession { }
    public class ChangedEntities<T> { }
    public class EntityChangedEventArgs<T> { }
    public class ExternalOperationChangedEventArgs { }
}

namespace Resto.Front.Api.Data.Cheques
{
    public class BillCheque { }
    public class CashCheque { }
    public class CashRegisterChequeExtensions { }
    public class ChequeAdditionalInfo { }
    public class OrganizationDetailsInfo { }
}

namespace Resto.Front.Api.Data.Device
{
    public interface ICashRegisterInfo { }
}

namespace Resto.Front.Api.Data.Device.Tasks
{
    public class ChequeTask { }
}

namespace Resto.Front.Api.Devices
{
    public interface ICashRegisterFactory { }
    public interface IChequeTaskProcessor { }
    public interface IScaleFactory { }
}

namespace Resto.Front.Api.Data.DataTransferObjects
{
    public class CheckSplitResultDto { }
}

namespace Resto.Front.Api.Data.PreliminaryOrders
{
    public interface IPreliminaryOrder { }
    public class PreliminaryOrderItemProduct { }
}

namespace Resto.Front.Api.Data.ProductStocks
{
    public interface IProductStocksList { }
    public class ProductsSellingRestrictions { }
}

namespace Resto.Front.Api.Data.Search
{
    public enum SearchType { ByWholeWords }
}

namespace Resto.Front.Api.Data.Taxes
{
    public interface ITaxCategory { }
}

namespace Resto.Front.Api.Data.Screens
{
    public interface IScreen { }
    public class PaymentScreenUpdatedContext { }
}

namespace Resto.Front.Api.Data.View
{
    public class CardInputDialogResult { }
}

namespace Resto.Front.Api.OperationContexts
{
    public interface INavigatingToPaymentScreenOperationContext { }
}
