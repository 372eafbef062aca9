using CacheManager;
using Ninject;
using NinjectKernel;
using PluginKernel.Providers;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using System;

namespace PluginKernel.Extensions
{
    /// <summary>
    /// Представляет контекст выполнения операций над <see cref="IDeliveryOrder">доставкой</see> для плагина.
    /// </summary>
    public static class DeliveryOrderExtension
    {
        #region Fields
        /// <summary>
        /// Имя региона кеша для заказов-доставки.
        /// </summary>
        private const string OrderProblemRegionName = "order_problem";
        #endregion

        #region Methods
        /// <summary>
        /// Добавляет <see cref="IDeliveryOrder">заказ-доставку</see> в кеш.
        /// </summary>
        /// <param name="order">Объект типа <see cref="IDeliveryOrder">заказ-доставка</see></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void AddOrderProblemToCache(this IDeliveryOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            // The flag is stored as "True" or "False", the form bool.Parse reads back below. The
            // entry expires after two days.
            cacheProvider.SetValue(order.Id.ToString(), order.HasProblem.ToString(), OrderProblemRegionName, DateTimeProvider.Now.AddDays(2));
        }

        /// <summary>
        /// Определяет изменилась ли статус проблемности для <see cref="IDeliveryOrder">заказа-доставки</see>
        /// </summary>
        /// <param name="order">Объект типа <see cref="IDeliveryOrder">заказ-доставка</see>.</param>
        /// <returns><c>true</c> если изменился, иначе <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool IsProblemChanged(this IDeliveryOrder order)
        {
            if (order == null) throw new ArgumentNullException(nameof(order));

            var cacheProvider = CacheDIController.Kernel.Get<ICache>();

            // With no cached entry the order counts as having had no problem, so a new problem
            // order is reported as changed, while a new order without one is not.
            var orderProblemState = bool.Parse(cacheProvider.GetValue(order.Id.ToString(), OrderProblemRegionName) ?? "false");

            return orderProblemState != order.HasProblem;
        }
        #endregion
    }
}
