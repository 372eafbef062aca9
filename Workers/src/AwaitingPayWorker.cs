/*
 * Polls the queue of orders waiting for an online payment and settles one entry per timer tick,
 * through either the PayMe receipt API or the Click merchant API, depending on the entry's
 * service. When an entry is paid, its receipt or payment id is cached on the order. A non-delivery
 * order is then paid automatically in an edit session, while a delivery order is only announced.
 * An unpaid entry is left alone until its AwaitDate passes, and then the cashier is told and, for
 * PayMe, the receipt is cancelled. Entries leave the queue through Dequeue by order id and come
 * back through Enqueue when the order is locked in an editor or a cancel isn't confirmed.
 */
using ConfigManager;
using ConfigManager.Models;
using ClickRestClients;
using ClickRestClients.Enums;
using ClickRestClients.Models;
using Ninject;
using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Models;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using PayMePlugin.Extensions;
using PluginKernel;
using PluginKernel.Providers;
using Resto.Front.Api;
using Resto.Front.Api.Data;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NinjectKernel.Wrappers;
using PluginKernel.Extensions;
using AlraTor.Ninject;

namespace Workers
{
    /// <summary>
    /// Runs on BaseWorker's one-second timer, and each tick handles at most one entry, the one
    /// returned by PeekRandom. An entry can therefore be seen many times before it is finished.
    /// </summary>
    public class AwaitingPayWorker : BaseWorker
    {
        /// <summary>
        /// Each of these properties resolves its service from a container on every access, so the
        /// worker keeps no client in a field and uses whatever the container returns at that
        /// moment.
        /// </summary>
        private IAwaitingPayQueue AwaitingQueue => PayMeRestClients.ClientsDIController.Kernel.Get<IAwaitingPayQueue>();
        private IReceiptClient ReceiptClient => PayMeRestClients.ClientsDIController.Kernel.Get<IReceiptClient>();
        private IMerchantClient MerchantClient => PayMeRestClients.ClientsDIController.Kernel.Get<IMerchantClient>();
        private AlraTor.IIxtanoClient IxtanoClient => AlraTor.Ninject.Modules.GetIxtanoClient.Client();
        private IOperationService OperationService => NinjectKernel.PluginDIController.Kernel.Get<IOperationService>();

        /// <summary>
        /// The base class names the worker, sets a one-second interval and, with isRun left true,
        /// starts the timer at once.
        /// </summary>
        public AwaitingPayWorker(bool isRun = true)
            : base("AwaitingPayWorker", TimeSpan.FromSeconds(1), isRun)
        {
        }

        public override void Elapsed()
        {
            // PeekRandom only reads an entry. Each path below that finishes with the entry calls
            // Dequeue, and a return without it leaves the entry for a later tick. A null result
            // means there is nothing to do on this tick.
            AwaitingPayData peek = AwaitingQueue.PeekRandom();

            if (peek == null)
            {
                return;
            }

            IOrder order = null;
            try
            {
                // If the lookup throws EntityNotFoundException, the tick ends with the entry still
                // queued and the lookup is tried again on the next tick. A null result instead
                // takes the branch below, which drops the entry.
                order = OperationService.GetOrderById(peek.IikoOrderId);
            }
            catch (Resto.Front.Api.Exceptions.EntityNotFoundException) { return; }

            if (order == null)
            {
                //На случай если заказ отмежили, перед тем как заканчивалось время ожидания чека.
                var message = new StringBuilder()
                    .AppendLine("Заказ не найден. ")
                    .AppendLine("Номер гостя: " + peek.Phone + ". ")
                    .ToString();

                // With no order left to attach a payment to, the receipt is cancelled by its id
                // before the entry is removed.
                this.ReceiptClient.CancelReceipt(peek.ReceiptId);

                PluginContext.Operations.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                this.OperationService.Print(message);

                this.AwaitingQueue.Dequeue(peek.IikoOrderId);
                return;
            }

            // Delivery orders are never paid automatically here. For them a paid receipt is only
            // announced, and problems are attached to the delivery through SetDeliveryProblem
            // instead of being printed.
            bool isDelivery = order is IDeliveryOrder;

            if (peek.Service == Service.PayMe)
            {
                // CheckReceipt is asked again on every tick while the entry stays queued. Only
                // Paid is acted on at once, and every other state waits for AwaitDate.
                var receiptClientStatus = this.ReceiptClient.CheckReceipt(peek.ReceiptId);

                //Если чек оплачен.
                switch (receiptClientStatus)
                {
                    case ReceiptState.Paid: //If sent, got the payment and completed successfully. Processed Successfully
                        {
                            // The receipt id is cached on the order before any payment is
                            // attempted, so it is recorded even when the payment below throws.
                            PayMePlugin.Extensions.OrderExtension.AddReceiptIdToCache(order, peek.ReceiptId);
                            var message = new StringBuilder()
                                .AppendLine("Чек для номера был оплачен. ")
                                .AppendLine($"Номер заказа: {order.Number}. ")
                                .AppendLine("Номер гостя: " + peek.Phone + ". ")
                                .ToString();
                            PluginContext.Operations.AddNotificationMessage(message, Ci.PluginName, TimeSpan.FromSeconds(5));

                            if (isDelivery)
                            {
                                this.AwaitingQueue.Dequeue(order.Id);
                                return;
                            }

                            //Автоматическая оплата
                            var payMePaymentType = this.OperationService.GetPayMePaymentType();

                            // The edit session and credentials are taken fresh on each attempt.
                            // The payment item is only staged in the session and reaches the order
                            // through SubmitChanges.
                            var editSession = OperationService.CreateEditSession();
                            var credentials = this.OperationService.GetCredentials();

                            // The full result sum is charged as one payment item of the PayMe
                            // type, unless an earlier tick submitted it before paying failed.
                            if (!order.Payments.Any(item => item.Type.Id == payMePaymentType.Id))
                                editSession.AddPaymentItem(order.ResultSum, null, payMePaymentType, order);

                            // The entry leaves the queue before anything is submitted, and only
                            // EntityAlreadyInUseException puts it back. Any other exception
                            // reaches BaseWorker, which logs it, and the entry stays out of the
                            // queue.
                            this.AwaitingQueue.Dequeue(order.Id);

                            try
                            {
                                // SubmitChanges must run before PayOrder so that the order already
                                // carries the PayMe payment item when it is paid.
                                this.OperationService.SubmitChanges(credentials, editSession);
                                this.OperationService.PayOrder(credentials, order);
                            }
                            catch (Resto.Front.Api.Exceptions.EntityAlreadyInUseException e)
                            {
                                this.OperationService.AddErrorMessage("Неудается оплатить заказ, пожалуйста закройте окно редактора текущего заказа.", Ci.PluginName, TimeSpan.FromSeconds(10));
                                this.Logger.Error(e, "EntityAlreadyInUseException: Не удалось оплатить заказ.");
                                // The same entry is put back with its AwaitDate unchanged. The
                                // next tick checks the receipt again, sees Paid and repeats this
                                // path, and by then the earlier item may already be on the order.
                                this.AwaitingQueue.Enqueue(peek);
                            }
                            break;
                        }
                    default:
                        {
                            // Before the deadline nothing is done and the entry stays queued. For
                            // example, with AwaitDate at 12:10, ticks at 12:05 only re-read the
                            // status, and the first tick at or after 12:10 carries on below.
                            if (peek.AwaitDate <= DateTimeProvider.Now)
                            {
                                //Если чек не оплачен.
                                if (receiptClientStatus == ReceiptState.Error)
                                {
                                    // An Error status after the deadline is reported and the entry
                                    // dropped, without any attempt to cancel the receipt.
                                    var message = new StringBuilder()
                                       .AppendLine("Неудается получить статус оплаты заказа.")
                                       .AppendLine($"Номер заказа: {order.Number}.")
                                       .AppendLine("Номер гостя: " + peek.Phone + ".")
                                       .AppendLine()
                                       .AppendLine("Проверьте доступ к интернету или доступ к PayMe.")
                                       .ToString();

                                    OperationService.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                                    if (isDelivery)
                                    {
                                        OperationService.SetDeliveryProblem(message, order);
                                    }
                                    else
                                    {
                                        OperationService.Print(message);
                                    }

                                    AwaitingQueue.Dequeue(order.Id);
                                    return;
                                }
                                else
                                {
                                    // For any other unpaid state, the PayMe server from config is
                                    // pinged first. If it doesn't answer, the cashier is told and
                                    // the entry is dropped, again without a cancel.
                                    var pingClient = NinjectKernel.PluginDIController.Kernel.Get<IPing>();
                                    IPayMeConfig config = ConfigManager.ConfigDIController.Kernel.Get<IPayMeConfig>();
                                    var ping = pingClient.Send(config.Server);

                                    if (ping.Status != System.Net.NetworkInformation.IPStatus.Success)
                                    {
                                        var message = new StringBuilder()
                                            .AppendLine("Ошибка в заказе. ")
                                            .AppendLine($"Номер заказа: {order.Number}. ")
                                            .AppendLine("Номер гостя: " + peek.Phone + ". ")
                                            .AppendLine()
                                            .AppendLine("Проверьте доступ к интернету. ")
                                            .ToString();

                                        OperationService.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                                        if (isDelivery)
                                        {
                                            OperationService.SetDeliveryProblem(message, order);
                                        }
                                        else
                                        {
                                            OperationService.Print(message);
                                        }

                                        AwaitingQueue.Dequeue(order.Id);
                                        return;
                                    }

                                    //Время ожидания истекло.
                                    Receipt cancelResponse = this.ReceiptClient.CancelReceipt(peek.ReceiptId);

                                    //Если отмена чека прошла успешно.
                                    if (cancelResponse.State == ReceiptState.Canceled || cancelResponse.State == ReceiptState.PendingCancellation)
                                    {
                                        // Both Canceled and PendingCancellation count as a
                                        // finished cancel. Delivery orders get a note asking staff
                                        // to contact the customer, and other orders get an
                                        // on-screen error plus a printed slip with the guest
                                        // phone.
                                        if (isDelivery)
                                        {
                                            var message = new StringBuilder()
                                            .AppendLine($"Оплата в течение {config.WaitingForPaymentInMinutes} мин. не прошла.")
                                            .AppendLine($"Номер заказа: {order.Number}.")
                                            .AppendLine($"Свяжитесь с клиентом.")
                                            .ToString();
                                            OperationService.SetDeliveryProblem(message, order);
                                        }
                                        else
                                        {
                                            var message = new StringBuilder()
                                            .AppendLine($"Оплата в течение {config.WaitingForPaymentInMinutes} мин. не прошла.")
                                            .AppendLine($"Номер заказа: {order.Number}.")
                                            .AppendLine($"Номер гостя: {peek.Phone}.")
                                            .ToString();

                                            PluginContext.Operations.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                                            this.OperationService.Print(message);
                                        }

                                        AwaitingQueue.Dequeue(order.Id);
                                    }
                                    else
                                    {
                                        // For any other cancel result, the entry is removed and
                                        // added again with the same AwaitDate. Later ticks then
                                        // check the receipt again and retry the cancel, unless the
                                        // receipt has turned Paid in the meantime.
                                        AwaitingQueue.Dequeue(order.Id);
                                        AwaitingQueue.Enqueue(peek);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            else if (peek.Service == Service.Click)
            {
                // For Click the lookup key is the merchant transaction id as text. The reply
                // carries both the status and the payment id used below.
                var paymentStatus = this.MerchantClient.GetPaymentStatus(peek.MerchantTransId.ToString());
                //Если чек оплачен.
                switch (paymentStatus.PaymentStatus)
                {
                    case PaymentStatus.Confirmed: //If Paid Click 
                        {
                            // Here the Click payment id, not a receipt id, is cached on the order.
                            PayMePlugin.Extensions.OrderExtension.AddPaymentIdToCache(order, paymentStatus.PaymentId);
                            var message = new StringBuilder()
                                .AppendLine("Чек для номера был оплачен. ")
                                .AppendLine($"Номер заказа: {order.Number}. ")
                                .AppendLine("Номер гостя: " + peek.Phone + ". ")
                                .ToString();
                            
                            // ToFiscalRequest returns null outside the organization's dine-in
                            // fiscal hours, and then no fiscalization is sent.
                            FiscalRequest fiscal = order.ToFiscalRequest(paymentStatus.PaymentId, this.OperationService.GetHostTerminal().Id);

                            if (fiscal != null)
                            {
                                // Fiscalization runs on a thread-pool task that the tick doesn't
                                // wait for. Its result only goes to the log, and any exception
                                // inside it is discarded, so it cannot hold up or fail the payment
                                // below.
                                Task.Run(() => {
                                    try
                                    {
                                        bool fiscalResult = this.MerchantClient.PaymentFiscalization(fiscal);
                                        Logger.Info($"Fiscalization request from 'click' service? return {fiscalResult}");
                                    }
                                    catch (Exception) { }
                                });
                            }

                            PluginContext.Operations.AddNotificationMessage(message, Ci.PluginName, TimeSpan.FromSeconds(5));
                            if (isDelivery)
                            {
                                this.AwaitingQueue.Dequeue(order.Id);
                                return;
                            }

                            //Автоматическая оплата
                            var clickPaymentType = this.OperationService.GetClickPaymentType();

                            // The Click payment follows the same steps as the PayMe one: stage the
                            // item, drop the entry, submit and pay, and requeue only when the
                            // order is locked in an editor.
                            var editSession = OperationService.CreateEditSession();
                            var credentials = this.OperationService.GetCredentials();

                            // Paid with the Click payment type; not added again when an earlier
                            // tick submitted it before paying failed.
                            if (!order.Payments.Any(item => item.Type.Id == clickPaymentType.Id))
                                editSession.AddPaymentItem(order.ResultSum, null, clickPaymentType, order);

                            this.AwaitingQueue.Dequeue(order.Id);

                            try
                            {
                                this.OperationService.SubmitChanges(credentials, editSession);
                                this.OperationService.PayOrder(credentials, order);
                            }
                            catch (Resto.Front.Api.Exceptions.EntityAlreadyInUseException e)
                            {
                                this.OperationService.AddErrorMessage("Неудается оплатить заказ, пожалуйста закройте окно редактора текущего заказа.", Ci.PluginName, TimeSpan.FromSeconds(10));
                                this.Logger.Error(e, "EntityAlreadyInUseException: Не удалось оплатить заказ.");
                                this.AwaitingQueue.Enqueue(peek);
                            }
                            break;
                        }
                    default: //No Payment Found;
                        {
                            // As with PayMe, nothing happens before AwaitDate, and the entry
                            // simply stays queued.
                            if (peek.AwaitDate <= DateTimeProvider.Now)
                            {
                                // A status still Waiting after the deadline is reported as an
                                // unpaid timeout with possible causes, and the entry is dropped.
                                // No cancel is sent to Click.
                                if (paymentStatus.PaymentStatus == PaymentStatus.Waiting) //Waiting for Payment
                                {

                                    var message = new StringBuilder()
                                       .AppendLine($"Оплата в течение {ConfigManager.ConfigDIController.Kernel.Get<IPayMeConfig>().WaitingForPaymentInMinutes} мин. не прошла.")
                                       .AppendLine($"Номер заказа: {order.Number}.")
                                       .AppendLine("Номер гостя: " + peek.Phone + ".")
                                       .AppendLine()
                                       .AppendLine("Возможные причины:Проверьте доступ к интернету или доступ к Click.")
                                       .AppendLine("1. Проверьте доступ к сети интернет.")
                                       .AppendLine("2. Проверьте доступ к сервису Click.")
                                       .AppendLine("3. Время одидания оплаты истекло (заказ не был олпачен).")
                                       .ToString();

                                    OperationService.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                                    if (isDelivery)
                                    {
                                        OperationService.SetDeliveryProblem(message, order);
                                    }
                                    else
                                    {
                                        OperationService.Print(message);
                                    }

                                    AwaitingQueue.Dequeue(order.Id);
                                    return;
                                }
                                else
                                {
                                    // Any other unconfirmed status leads to a ping of the Click
                                    // server from config. If the server answers, the timeout text
                                    // below takes its minutes from the PayMe config.
                                    var pingClient = NinjectKernel.PluginDIController.Kernel.Get<IPing>();
                                    IPayMeConfig configPayMe = ConfigManager.ConfigDIController.Kernel.Get<IPayMeConfig>();
                                    IClickConfig configClick = ConfigManager.ConfigDIController.Kernel.Get<IClickConfig>();
                                    
                                    var ping = pingClient.Send(configClick.Server);

                                    if (ping.Status != System.Net.NetworkInformation.IPStatus.Success)
                                    {
                                        var message = new StringBuilder()
                                            .AppendLine("Ошибка в заказе. ")
                                            .AppendLine($"Номер заказа: {order.Number}. ")
                                            .AppendLine("Номер гостя: " + peek.Phone + ". ")
                                            .AppendLine()
                                            .AppendLine("Проверьте доступ к интернету. ")
                                            .ToString();

                                        OperationService.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                                        if (isDelivery)
                                        {
                                            OperationService.SetDeliveryProblem(message, order);
                                        }
                                        else
                                        {
                                            OperationService.Print(message);
                                        }

                                        AwaitingQueue.Dequeue(order.Id);
                                        return;
                                    }

                                    //Время ожидания истекло.
                                    if (isDelivery)
                                    {
                                        var message = new StringBuilder()
                                        .AppendLine($"Оплата в течение {configPayMe.WaitingForPaymentInMinutes} мин. не прошла.")
                                        .AppendLine($"Номер заказа: {order.Number}.")
                                        .AppendLine($"Свяжитесь с клиентом.")
                                        .ToString();
                                        OperationService.SetDeliveryProblem(message, order);
                                    }
                                    else
                                    {
                                        var message = new StringBuilder()
                                        .AppendLine($"Оплата в течение {configPayMe.WaitingForPaymentInMinutes} мин. не прошла.")
                                        .AppendLine($"Номер заказа: {order.Number}.")
                                        .AppendLine($"Номер гостя: {peek.Phone}.")
                                        .ToString();

                                        PluginContext.Operations.AddErrorMessage(message, Ci.PluginName, TimeSpan.FromSeconds(10));
                                        this.OperationService.Print(message);
                                    }

                                    AwaitingQueue.Dequeue(order.Id);
                                    return;
                                }
                            }
                        }
                        break;
                }
                
            }
            else
            {
                // Entries for any other service are dropped without a status check.
                AwaitingQueue.Dequeue(order.Id);
            };
        }
    }
}
