/*
 * Implements the front API notification service interface as the object that PayMeDiModule hands
 * out for INotificationService whenever reading PluginContext.Notifications throws
 * InvalidOperationException. Every observable and notification property is a get-only
 * auto-property that nothing in the class assigns, so each one reads as null to any subscriber
 * that asks for it. The class has no fields, so the Subscribe methods share no state and need no
 * call order. Seven of the eleven Subscribe methods first reject a null callback with
 * ArgumentNullException; the first four have no such check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Cheques;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.PreliminaryOrders;
using Resto.Front.Api.Data.ProductStocks;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Data.Taxes;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;
using Guid = System.Guid;

namespace NinjectKernel.Modules.Models
{
    /// <summary>
    /// OrderBillCancelled is declared twice. The public property of type IObservable&lt;IOrder&gt;
    /// is what callers holding this class type see. A caller going through an INotificationService
    /// reference instead reaches the explicit member of type IObservable&lt;(IOrder, IUser)&gt;
    /// that follows the properties, so the static type of the reference decides which member runs.
    /// </summary>
    internal class NonContextNotificationService : INotificationService
    {
        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<ITable>> TableChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IConception>> ConceptionChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IProductGroup>> ProductGroupChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IProductCategory>> ProductCategoryChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IProductScale>> ProductScaleChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IProductSize>> ProductSizeChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<ICompoundItemTemplate>> CompoundItemTemplateChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IRemovalType>> RemovalTypeChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IDeliveryOrder>> DeliveryOrderChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IPriceCategory>> PriceCategoryChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IDiscountType>> DiscountTypeChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IDiscountCard>> DiscountCardChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IKitchenOrder>> KitchenOrderChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IPreliminaryOrder>> PreliminaryOrderChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IProductStocksList>> ProductStocksListChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IDeliveryCancelCause>> DeliveryCancelCauseChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IReserve>> ReserveChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IRegion>> RegionChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<ICity>> CityChanged { get; }

        /// <inheritdoc />
        public IObservable<IStreet> StreetChanged { get; }

        /// <inheritdoc />
        public IObservable<IClient> ClientChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IMarketingSource>> MarketingSourceChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IPaymentType>> PaymentTypeChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IDonationType>> DonationTypeChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<ITaxCategory>> TaxCategoryChanged { get; }

        /// <inheritdoc />
        public IObservable<decimal> ChangeSumChanged { get; }

        /// <inheritdoc />
        public IObservable<IScreen> ScreenChanged { get; }

        /// <inheritdoc />
        public IObservable<IOrder> OrderBillCancelled { get; }

        /// <inheritdoc />
        public IObservable<VoidValue> ProductsRemainingAmountsChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IOrder>> OrderChanged { get; }

        /// <inheritdoc />
        public IObservable<IDeliverySettings> DeliverySettingsChanged { get; }

        /// <inheritdoc />
        public IObservable<IRestaurant> RestaurantChanged { get; }

        /// <inheritdoc />
        public IObservable<VoidValue> QuickMenuUpdated { get; }

        /// <inheritdoc />
        public IObservable<IProduct> ProductChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IUser>> UserChanged { get; }

        /// <inheritdoc />
        public IObservable<ExternalOperationChangedEventArgs> ExternalOperationChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IRole>> RoleChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<ITerminal>> TerminalChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IOrderType>> OrderTypeChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<ICafeSession>> CafeSessionChanged { get; }

        /// <inheritdoc />
        public IObservable<IReadOnlyList<IUser>> UserSessionChanged { get; }

        /// <inheritdoc />
        public IObservable<IUser> CurrentUserChanged { get; }

        /// <inheritdoc />
        public IObservable<EntityChangedEventArgs<IRestaurantSection>> RestaurantSectionChanged { get; }

        /// <inheritdoc />
        public IObservable<ITerminalsGroup> TerminalsGroupChanged { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IReceiptPrinter, IViewManager>> CafeSessionOpening { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IReceiptPrinter, IViewManager>> CafeSessionClosing { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IPointOfSale, IOperationService, IViewManager, INavigatingToPaymentScreenOperationContext>> NavigatingToPaymentScreen { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<PaymentScreenUpdatedContext, IViewManager>> PaymentScreenUpdated { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IReadOnlyCollection<IOrderCookingItem>, IViewManager>> BeforeServiceCheque { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IOperationService, IViewManager>> ServiceChequePrinted { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IUser, IOperationService, IViewManager>> BeforeOrderBill { get; }

        /// <inheritdoc />
        public INotification<Guid, BillCheque> BillChequePrinting { get; }

        /// <inheritdoc />
        public INotification<Guid, CashCheque> CashChequePrinting { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, Guid, IUser>> OrderStorned { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, Guid[], IUser>> OrderSplittedByCashRegisters { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IReadOnlyCollection<IOrderRootItem>, IReadOnlyCollection<IOrderModifierItem>, IDeletionMethod, IUser, IViewManager>> BeforeDeletePrintedItems { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IReadOnlyCollection<IOrderRootItem>, IReadOnlyCollection<IOrderModifierItem>, IUser, IViewManager>> BeforeDeleteNonPrintedItems { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IUser, IViewManager>> BeforeDeleteOrder { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<string, IOrder, IOperationService, IViewManager>, bool> OrderEditBarcodeScanned { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<CardInputDialogResult, IOrder, IOperationService, IViewManager>, bool> OrderEditCardSlided { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, bool>, IPointOfSale> BillChequePosResolving { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<IOrder, IOperationService, IViewManager>> BeforeDoCheque { get; }

        /// <inheritdoc />
        public INotification<ValueTuple<CultureInfo, CultureInfo>> CurrentCultureChanged { get; }

        /// <inheritdoc />
        IObservable<(IOrder, IUser)> INotificationService.OrderBillCancelled => throw new NotImplementedException();

        /// <inheritdoc />
        public IDisposable SubscribeOnBeforeDeleteOrder(Action<IOrder, IViewManager> callback)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnBeforeDeletePrintedItem(Action<IOrder, IReadOnlyCollection<IOrderRootItem>, IReadOnlyCollection<IOrderModifierItem>, IDeletionMethod, IViewManager> callback)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnBeforeOrderBill(Action<IOrder, IViewManager> callback)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnBeforeServiceCheque(Action<IOrder, IReadOnlyCollection<IOrderCookingItem>, IViewManager> callback)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnBillChequePrinting(Func<Guid, BillCheque> callback)
        {
            // A null callback stops here with ArgumentNullException carrying the parameter name.
            // SubscribeOnBeforeDeleteOrder, SubscribeOnBeforeDeletePrintedItem,
            // SubscribeOnBeforeOrderBill and SubscribeOnBeforeServiceCheque above have no such
            // guard, so only this method and the ones after it report a null argument this way.
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnCafeSessionClosing(Action<IReceiptPrinter, IViewManager> callback)
        {
            // The same null guard applies to the cafe-session-closing callback, which takes the
            // receipt printer and view manager pair.
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnCashChequePrinting(Func<Guid, CashCheque> callback)
        {
            // The null guard comes first, so a null Func<Guid, CashCheque> is reported as
            // ArgumentNullException whatever happens after it.
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnNavigatingToPaymentScreen(Action<IOrder, IPointOfSale, IOperationService, IViewManager> callback)
        {
            // The payment-screen callback takes four arguments: order, point of sale, operation
            // service and view manager. Like the others, it is checked for null before anything
            // else.
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnOrderSplitByCashRegisters(Action<Guid, Guid[]> callback)
        {
            // The split-by-cash-registers callback receives a Guid and a Guid array, which differs
            // from the OrderSplittedByCashRegisters notification tuple above that also carries the
            // order and user. It is null-checked the same way.
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnOrderStorning(Action<IOrder> callback)
        {
            // The storning callback takes only the order, while the OrderStorned notification
            // above supplies the order, a Guid and a user. A null callback is rejected here.
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public IDisposable SubscribeOnServiceChequePrinted(Action<IOrder, IOperationService, IViewManager> callback)
        {
            // This is the last of the seven guarded Subscribe methods. A null
            // service-cheque-printed callback raises ArgumentNullException with the name
            // "callback".
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            
            throw new NotImplementedException();
        }
    }
}
