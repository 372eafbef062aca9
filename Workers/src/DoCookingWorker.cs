/*
 * Drains a queue of orders to be sent to the kitchen, one entry per one-second tick. Each entry is
 * removed first and its order looked up by id. Only delivery orders are then sent, first as a
 * cooking command with DoCooking and then to the kitchen screen with DoKitchenScreenCooking. An
 * order locked in an editor puts the entry back for a later tick, while a missing order or any
 * other failure drops it.
 */
using ConfigManager;
using Ninject;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using PayMePlugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Exceptions;
using System;

namespace Workers
{
    /// <summary>
    /// Воркер для обработки очереди заказов готовки.
    /// </summary>
    public class DoCookingWorker : BaseWorker
    {
        /// <summary>
        /// Both services are resolved from their containers on every access.
        /// </summary>
        private IDoCookingQueue DoCookingQueue => PayMeRestClients.ClientsDIController.Kernel.Get<IDoCookingQueue>();
        private IOperationService OperationService => NinjectKernel.PluginDIController.Kernel.Get<IOperationService>();

        public DoCookingWorker(bool isRun = true) : base("DoCookingWorker", TimeSpan.FromSeconds(1), isRun)
        {
        }

        /// <inheritdoc />
        public override void Elapsed()
        {
            // The entry is removed before it is handled, so every path below that doesn't call
            // Enqueue loses it.
            CookingOrderData data = DoCookingQueue.Dequeue();

            if (data == null)
            {
                return;
            }

            IOrder order = null;
            try
            {
                order = OperationService.GetOrderById(data.OrderId);
            }
            catch (EntityNotFoundException) { }

            if (order == null)
            {
                return;
            }

            // Orders that are not IDeliveryOrder are dropped with no action.
            if (order is IDeliveryOrder)
            {
                try
                {
                    //Отправка самой готовки над заказом, состав заказа, отправка на готовку принтера в цеху
                    order.DoCooking();

                    //Срабатывает отправка на КДС системной команды Готовка.
                    order.DoKitchenScreenCooking();
                }
                catch (EntityAlreadyInUseException e)
                {
                    OperationService.AddErrorMessage("Неудается отправить доставку на готовку, пожалуйста закройте окно редактора.", Ci.PluginName, TimeSpan.FromSeconds(10));
                    Logger.Error(e, "EntityAlreadyInUseException: Не удалось отправить заказ на готовку.");
                    // The whole entry is requeued. If DoCooking had already succeeded and only the
                    // kitchen-screen call threw, the retry sends DoCooking again.
                    this.DoCookingQueue.Enqueue(data);
                }
                catch (EntityNotFoundException)
                {
                    Logger.Info("EntityNotFoundException: Не удалось отправить заказ на готовку.");
                }
                catch(Exception e)
                {
                    Logger.Error(e, e.Message);
                }
            }
        }
    }
}
