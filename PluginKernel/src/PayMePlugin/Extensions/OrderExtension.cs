using CacheManager;
using Newtonsoft.Json;
using Ninject;
using NinjectKernel;
using PluginKernel.Extensions;
using PluginKernel.Extensions.EqualityComparers;
using PluginKernel.Extensions.Models;
using PluginKernel.Providers;
using Resto.Front.Api;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PayMePlugin.Extensions
{
    /// <summary>
    /// Представляет контекст выполнения операций над <see cref="IOrder">заказом</see> для плагина.
    /// </summary>
    public static class OrderExtension
    {
        #region Fields
        /// <summary>
        /// Имя региона кеша для оплат.
        /// </summary>
        private const string OrderPaymentsRegionName = "order_payments";

        /// <summary>
        /// Имя региона кеша для оплаченных заказов операции "PayMe".
        /// </summary>
        private const string PayMePaidOrdersRegionName = "paid_orders";

        /// <summary>
        /// Имя региона кеша для оплаченных заказов операции "Click".
        /// </summary>
        private const string ClickPaidOrdersRegionName = "click_paid_orders";
        #endregion

        #region Methods
        /// <summary>
        /// Добавляет оплаты для <see cref="IOrder">заказа</see> в кеш.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void AddOrderPaymentsToCache(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            // Each payment is reduced to its Id and Sum, so only those two fields take part in the
            // later comparison done by IsPaymentsChanged.
            var value = order.Payments.Select(item => new CachedPayment { Id = item.Id, Sum = item.Sum }).ToList().ToJson();

            // The snapshot is keyed by the order Id and expires two days after the current
            // provider time; after that IsPaymentsChanged treats the order as changed again.
            cacheProvider.SetValue(order.Id.ToString(), value, OrderPaymentsRegionName, DateTimeProvider.Now.AddDays(2));
        }

        /// <summary>
        /// Определяет изменилась ли коллекция оплат <see cref="IOrder">Заказа</see>.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <returns><c>true</c> если изменился, иначе <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool IsPaymentsChanged(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            List<CachedPayment> cachedPayments;

            try
            {
                // A missing entry reaches this deserialization as a null string, and the resulting
                // ArgumentNullException is caught below.
                cachedPayments = cacheProvider.GetValue(order.Id.ToString(), OrderPaymentsRegionName).JsonDeserialize<List<CachedPayment>>();
            }
            catch (ArgumentNullException)
            {
                // No snapshot in the cache counts as a change, so an order seen for the first time
                // is always reported as changed.
                return true;
            }

            var orderPayments = order.Payments.Select(item => new CachedPayment { Id = item.Id, Sum = item.Sum }).ToList();

            // SequenceEqual is order-sensitive, so the same payments in a different order count as
            // a change. A payment whose sum moves from 10000 to 9500 also counts as a change.
            return !cachedPayments.SequenceEqual(orderPayments, new CachedPaymentEqualityComparer());
        }

        /// <summary>
        /// Добавляет ID оплаты в кеш.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <param name="paymentId">Идентификатор оплаты операции "Click".</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void AddPaymentIdToCache(this IOrder order, int paymentId)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            // Click payment IDs and PayMe receipt IDs live in separate regions, so one order can
            // hold both. They are kept for thirty days rather than two.
            cacheProvider.SetValue(order.Id.ToString(), paymentId.ToString(), ClickPaidOrdersRegionName, DateTimeProvider.Now.AddDays(30));
        }

        /// <summary>
        /// Добавляет ID чека в кеш.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <param name="receiptId">Идентификатор чека операции "PayMe".</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static void AddReceiptIdToCache(this IOrder order, string receiptId)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));
            // Blank receipt IDs are rejected, so whitespace is never stored as a receipt.
            if (string.IsNullOrWhiteSpace(receiptId)) throw new ArgumentException("Аргумент не может быть пустым", nameof(receiptId));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            cacheProvider.SetValue(order.Id.ToString(), receiptId, PayMePaidOrdersRegionName, DateTimeProvider.Now.AddDays(30));
        }

        /// <summary>
        /// Возвращает ID чека из кеша.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <returns>ID чека.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string GetReceiptIdFromCache(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            return cacheProvider.GetValue(order.Id.ToString(), PayMePaidOrdersRegionName);
        }

        /// <summary>
        /// Возвращает ID оплаты из кеша.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see></param>
        /// <returns>ID оплаты.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static int? GetPaymentIdFromCache(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            try
            {
                // A missing or non-numeric cached value makes the parse throw. Every exception
                // here maps to null, meaning "no Click payment recorded".
                return int.Parse(cacheProvider.GetValue(order.Id.ToString(), ClickPaidOrdersRegionName));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Определяет, что <see cref="IOrder">Заказ</see> сохранен на текущем Front-сервере.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <returns><c>true</c> если заказ сохранен на Front-сервере, иначе <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool IsSavedOnCurrentTerminal(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            // The order counts as saved here only when the last terminal that changed it is the
            // host terminal of this Front-server.
            return PluginDIController.Kernel.Get<IOperationService>().GetHostTerminal().Id.Equals(order.LastChangedTerminalId);
        }

        /// <summary>
        /// Запускает приготовление <see cref="IOrder">заказа</see> на экране кухни.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void DoKitchenScreenCooking(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            // First throws InvalidOperationException when the order has no kitchen order yet.
            var kitchenOrder = PluginContext.Operations.GetKitchenOrders().First(item => item.BaseOrderId.Equals(order.Id));

            var kitchenOrderModifiers = kitchenOrder.Items.SelectMany(item =>
            {
                if (item is IKitchenOrderProductItem productItem) return productItem.Modifiers;

                if (item is IKitchenOrderCompoundItem compoundItem)
                {
                    // Returning null here makes the enclosing SelectMany throw, so a compound item
                    // without common modifiers aborts the whole call.
                    if (compoundItem.CommonModifiers == null) return null;

                    // The common modifiers, then those of the primary and the secondary component.
                    return compoundItem.CommonModifiers
                        .Concat(compoundItem.PrimaryComponent?.Modifiers ?? new List<IKitchenOrderModifierItem>())
                        .Concat(compoundItem.SecondaryComponent?.Modifiers ?? new List<IKitchenOrderModifierItem>());
                }

                // Any kitchen item that is neither a product nor a compound makes the whole
                // operation fail.
                throw new NotSupportedException();
            }).Where(item => item.IsSeparate).Where(item => !item.Deleted).ToList();

            // Every kitchen item is moved to Processing1 together with the separate, non-deleted
            // modifiers gathered above.
            PluginContext.Operations.ChangeKitchenOrderItemsProcessingStatus(kitchenOrder, kitchenOrder.Items, kitchenOrderModifiers, KitchenOrderItemProcessingStatus.Processing1);
        }

        /// <summary>
        /// Запускает приготовление <see cref="IOrder">заказа</see> на Front-сервере.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IOrder">заказ</see>.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void DoCooking(this IOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var operationService = NinjectKernel.PluginDIController.Kernel.Get<IOperationService>();

            var credentials = operationService.GetCredentials();

            // Only items still in the Added status are printed; items that were already printed
            // are not sent again.
            var orderCookingItems = order.Items.OfType<IOrderCookingItem>()
                .Where(item => item.Status == OrderItemStatus.Added)
                .ToList();

            if (orderCookingItems.Any()) operationService.PrintOrderItems(credentials, order, orderCookingItems);

            // After printing, the order is reloaded so that print times and statuses are current.
            order = operationService.GetOrders(false, false).Single(x => x.Id == order.Id);

            // Cooking starts only for items that are printed, not yet started and no further than
            // PrintedNotCooking, so a repeated call does not restart them.
            var printedOrderCookingItems = order.Items.OfType<IOrderCookingItem>()
                .Where(item => item.PrintTime.HasValue)
                .Where(item => !item.CookingStartTime.HasValue)
                .Where(item => item.Status <= OrderItemStatus.PrintedNotCooking)
                .ToList();

            if (printedOrderCookingItems.Any()) operationService.StartProductsCooking(credentials, order, printedOrderCookingItems);
        }
        #endregion
    }
}
