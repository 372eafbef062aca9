/*
 * Each one-second tick scans open delivery orders that are due within the next hour and still have
 * items in Added status, and puts them on the cooking queue. A PayMe-paid order is held back until
 * a receipt id is cached for it, and a Click-paid order until a payment id is cached. An order
 * that still matches is enqueued again on every tick.
 */
using PayMeRestClients.Queues.Models;
using PayMePlugin.Extensions;
using PluginKernel.Extensions;
using Resto.Front.Api.Data.Orders;
using System;

using Ninject;
using PayMeRestClients;
using PayMeRestClients.Queues;
using Resto.Front.Api;

using System.Linq;

namespace Workers
{
    public class TimeToCookingDetectWorker : BaseWorker
    {
        private IOperationService OperationService => NinjectKernel.PluginDIController.Kernel.Get<IOperationService>();

        public TimeToCookingDetectWorker(bool isRun = true) : base(nameof(TimeToCookingDetectWorker), TimeSpan.FromSeconds(1), isRun)
        {
        }

        public override void Elapsed()
        {
            // Overdue orders and orders due within the next hour pass the filter, since any
            // expected time earlier than now plus one hour counts.
            var now = DateTime.Now.AddHours(1);

            OperationService.GetDeliveryOrders(false)
                .Where(item => item.Status != OrderStatus.Closed && item.Status != OrderStatus.Deleted).ToList()
                .Where(item => item.ExpectedDeliverTime < now).ToList()
                .Where(order => order.Items.Any(item => item.Status == OrderItemStatus.Added)).ToList()
                .ForEach(order =>
                {
                    // Both call-center payment types are looked up again for each order.
                    var payMeType = OperationService.GetPayMeCallCenterPaymentType();
                    var isPayMe = order.Payments.Any(item => item.Type.Id == payMeType.Id);

                    var clickType = OperationService.GetClickCallCenterPaymentType();
                    var isClick = order.Payments.Any(item => item.Type.Id == clickType.Id);

                    var receiptId = order.GetReceiptIdFromCache();
                    var orderPaymentId = order.GetPaymentIdFromCache();

                    // Non pay or not create receipt -> do not cooking
                    if (isPayMe && string.IsNullOrWhiteSpace(receiptId)
                        || isClick && orderPaymentId == null)
                    {
                        return;
                    }
                    else if (isPayMe && !string.IsNullOrWhiteSpace(receiptId))
                    {
                        ClientsDIController.Kernel.Get<IDoCookingQueue>().Enqueue(new CookingOrderData { OrderId = order.Id });
                        return;
                    }
                    else if (isClick && orderPaymentId != null)
                    {
                        ClientsDIController.Kernel.Get<IDoCookingQueue>().Enqueue(new CookingOrderData { OrderId = order.Id });
                        return;
                    }
                    else
                    {
                        ClientsDIController.Kernel.Get<IDoCookingQueue>().Enqueue(new CookingOrderData { OrderId = order.Id });
                    }
                });
        }
    }
}
