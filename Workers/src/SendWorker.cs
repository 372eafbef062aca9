/*
 * Each one-second tick takes the entry at the head of the send queue and loads its order. It works
 * out the amount to charge, then bills the guest through the receipt client for Service.PayMe or
 * the merchant client for Service.Click, by SMS invoice when a phone is given or by a printed QR
 * code when it is not. Results reach staff as error or notification messages, log lines, printed
 * slips, or a delivery problem set on delivery orders. Most successful billings add an entry to
 * the awaiting-payment queue with a deadline taken from config. Each exit that returns normally
 * removes the entry by OrderId, so one entry is handled per tick.
 */
using Ninject;
using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Extensions;
using PayMeRestClients.Models;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using PluginKernel.Extensions;
using PluginKernel.Providers;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Exceptions;
using System;
using System.Linq;
using System.Text;

namespace Workers
{
    public class SendWorker : BaseWorker
    {
        /// <summary>
        /// These dependencies are resolved from their containers on each access rather than stored
        /// in fields.
        /// </summary>
        private IAwaitingPayQueue AwaitingQueue => ClientsDIController.Kernel.Get<IAwaitingPayQueue>();
        private ISendQueue SendQueue => ClientsDIController.Kernel.Get<ISendQueue>();
        private IReceiptClient ReceiptClient => ClientsDIController.Kernel.Get<IReceiptClient>();
        private ClickRestClients.IMerchantClient MerchantClient => ClientsDIController.Kernel.Get<ClickRestClients.IMerchantClient>();
        private AlraTor.IIxtanoClient IxtanoClient => AlraTor.Ninject.Modules.GetIxtanoClient.Client();
        private Resto.Front.Api.IOperationService OperationService => NinjectKernel.PluginDIController.Kernel.Get<Resto.Front.Api.IOperationService>();

        /// <summary>
        /// The worker runs under its class name with a one-second interval, and isRun is passed
        /// straight to the base class.
        /// </summary>
        public SendWorker(bool isRun = true) : base(nameof(SendWorker), TimeSpan.FromSeconds(1), isRun)
        {
        }

        public override void Elapsed()
        {
            // The entry is only read here; it is removed by Dequeue(sendOrder.OrderId) on each
            // exit path further down, so it stays queued until handling finishes.
            var sendOrder = SendQueue.Peek();
            if (sendOrder == null) return;

            IOrder order;
            try
            {
                order = OperationService.GetOrderById(sendOrder.OrderId);
            }
            catch (EntityNotFoundException)
            {
                // The order is gone, so its entry is dropped and the entries after it go on.
                SendQueue.Dequeue(sendOrder.OrderId);
                return;
            }

            // A null order is reported to staff and then dropped from the queue.
            if (order == null)
            {
                var log = new StringBuilder()
                    .AppendLine($"Заказ созданный для номера не найден. ")
                    .AppendLine($"Номер: {sendOrder.Phone}. ")
                    .ToString();
                OperationService.AddErrorMessage(log, "BelissimoPlugin", TimeSpan.FromSeconds(10));
                Logger.Warning(log);
                OperationService.Print(log);
                SendQueue.Dequeue(sendOrder.OrderId);
                return;
            }

            // Whether the order is a delivery decides both how the total is computed and whether
            // problems go to SetDeliveryProblem or to the printer.
            var isDelivery = order is IDeliveryOrder;

            var total = default(decimal);
            if (isDelivery)
            {
                // If the service is neither PayMe nor Click, type stays null, no payment matches,
                // and total stays 0; both service branches are then skipped.
                IPaymentType type = null;

                if (sendOrder.Service == Service.PayMe)
                {
                    type = OperationService.GetPayMeCallCenterPaymentType();
                }
                else if (sendOrder.Service == Service.Click)
                {
                    type = OperationService.GetClickCallCenterPaymentType();
                }

                // Only payments of the matching call-center type are counted: payments of 50000 by
                // that type and 20000 in another type give a total of 50000.
                total = order.Payments
                    .Where(item => item.Type.Id == type?.Id)
                    .Sum(item => item.Sum);
            }
            else
            {
                // Non-delivery orders are billed for their full result sum, whatever payments they
                // already hold.
                total = order.ResultSum;
            }

            if (sendOrder.Service == Service.PayMe)
            {
                // The receipt is keyed by the order id as text, and any state other than Created
                // aborts billing and drops the entry.
                var receipt = ReceiptClient.CreateReceipt(order.Id.ToString(), total);
                if (receipt.State != ReceiptState.Created)
                {
                    var reason = new StringBuilder()
                        .AppendLine($"Ошибка создания чека. ")
                        .AppendLine($"Номер: {sendOrder.Phone}. ")
                        .AppendLine()
                        .AppendLine($"PayMe не доступен. ")
                        .ToString();
                    OperationService.AddErrorMessage(reason, "BelissimoPlugin", TimeSpan.FromSeconds(10));
                    Logger.Warning(reason);
                    if (isDelivery)
                    {
                        OperationService.SetDeliveryProblem(reason, order);
                    }
                    else
                    {
                        OperationService.Print(reason);
                    }
                    SendQueue.Dequeue(sendOrder.OrderId);
                    return;
                }

                // This notice is shown as soon as the receipt exists, before the phone number is
                // checked.
                OperationService.AddNotificationMessage("Заказ с оплатой PayMe успешно создан", "BelissimoPlugin", TimeSpan.FromSeconds(5));

                // With no phone no SMS is sent; a non-delivery order gets a printed slip with the
                // QR code, a delivery order gets a delivery problem, and in both cases the payment
                // is still awaited below.
                if (string.IsNullOrWhiteSpace(sendOrder.Phone))
                {
                    var log = new StringBuilder()
                        .AppendLine($"Для заказа номер телефона не был указан.")
                        .ToString();

                    OperationService.AddNotificationMessage(log, "BelissimoPlugin", TimeSpan.FromSeconds(5));
                    Logger.Info(log);

                    if (!isDelivery)
                    {
                        // The slip is an XML layout: a left element holding split text blocks, an
                        // np element between them, and the QR code for the receipt's pay link.
                        var message = new System.Xml.Linq.XElement("left",
                            new System.Xml.Linq.XElement("split", log),
                            new System.Xml.Linq.XElement("np"),
                            new System.Xml.Linq.XElement("split", "QR code для оплаты:"),
                            receipt.GetPayLink().GetQrCode());

                        OperationService.Print(message);
                    }
                    else
                    {
                        OperationService.SetDeliveryProblem(log, order);
                    }
                }
                else if (!ReceiptClient.SendSmsInvoice(receipt.Id, sendOrder.Phone))
                {
                    var log = new StringBuilder()
                        .AppendLine($"Отправка смс-сообщений временно недоступна.")
                        .AppendLine($"Номер: {sendOrder.Phone}. ")
                        .ToString();

                    OperationService.AddErrorMessage(log, "BelissimoPlugin", TimeSpan.FromSeconds(10));
                    Logger.Warning(log);

                    // A delivery order whose SMS failed is dropped here without an
                    // awaiting-payment entry, since this return comes before the enqueue at the
                    // end of the branch.
                    if (isDelivery)
                    {
                        OperationService.SetDeliveryProblem(log, order);
                        SendQueue.Dequeue(sendOrder.OrderId);
                        return;
                    }
                    else
                    {
                        // For a dine-in order the slip also asks staff to have the guest scan the
                        // QR code, and the payment is still awaited.
                        var message = new System.Xml.Linq.XElement("left",
                            new System.Xml.Linq.XElement("split", log),
                            new System.Xml.Linq.XElement("np"),
                            new System.Xml.Linq.XElement("split", "Предложите гостю отсканировать QR-код с чека. "),
                            new System.Xml.Linq.XElement("np"),
                            new System.Xml.Linq.XElement("split", "QR code для оплаты: "),
                            receipt.GetPayLink().GetQrCode());

                        OperationService.Print(message);
                    }
                }
                else
                {
                    var log = new StringBuilder()
                        .AppendLine($"Cмс сообщение было отправлено. ")
                        .AppendLine($"Номер: {sendOrder.Phone}. ")
                        .ToString();

                    OperationService.AddNotificationMessage(log, "BelissimoPlugin", TimeSpan.FromSeconds(5));
                    Logger.Info(log);

                    // Even after a successful SMS a non-delivery order gets a printed QR slip;
                    // delivery orders get only the notification.
                    if (!isDelivery)
                    {
                        var message = new System.Xml.Linq.XElement("left",
                            new System.Xml.Linq.XElement("split", log),
                            new System.Xml.Linq.XElement("np"),
                            new System.Xml.Linq.XElement("split", "QR code для оплаты:"),
                            receipt.GetPayLink().GetQrCode());

                        OperationService.Print(message);
                    }
                }
                // Set waiting info
                var nowDate = DateTimeProvider.Now;
                // The deadline is the current time plus WaitingForPaymentInMinutes: with 15 and a
                // current time of 12:00, AwaitDate is 12:15.
                var config = ConfigManager.ConfigDIController.Kernel.Get<ConfigManager.Models.IPayMeConfig>();

                // PayMe entries carry the ReceiptId, so the awaiting side can tell which receipt
                // to check.
                AwaitingQueue.Enqueue(new AwaitingPayData
                {
                    CreateDate = nowDate,
                    AwaitDate = nowDate.AddMinutes(config.WaitingForPaymentInMinutes),
                    IikoOrderId = order.Id,
                    ReceiptId = receipt.Id,
                    Phone = sendOrder.Phone,
                    Service = sendOrder.Service,
                });

                SendQueue.Dequeue(sendOrder.OrderId);
                return;
            }
            else if (sendOrder.Service == Service.Click)
            {
                // One product unknown to the Ixtano client blocks the whole Click request. The
                // loop still checks every item.
                var productsFound = true;
                // Only product items are checked; other item kinds do not affect productsFound.
                foreach (var item in order.Items)
                {
                    if (item is IOrderProductItem productItem)
                    {
                        // Проверка наличия продукта в окружении Беллиссимо
                        var product = IxtanoClient.GetProduct(productItem.Product.Id);
                        
                        if (product == null)
                        {
                            productsFound = false;
                        }
                    }
                }

                if (productsFound)
                {
                    // Отправить запрос на получение оплаты через Click
                    if (!string.IsNullOrWhiteSpace(sendOrder.Phone))
                    {
                        // The order id as text serves as the merchant's transaction reference, the
                        // same value later stored as MerchantTransId.
                        if (MerchantClient.CreateInvoice(sendOrder.Phone, total, order.Id.ToString()))
                        {
                            OperationService.AddNotificationMessage($"Ссылка для оплаты была отправлена на номер: {sendOrder.Phone}", "BelissimoPlugin", TimeSpan.FromSeconds(5));
                        }
                        else
                        {
                            var reason = new StringBuilder()
                                .AppendLine($"Ошибка создания чека. ")
                                .AppendLine($"Номер: {sendOrder.Phone}. ")
                                .AppendLine()
                                .AppendLine($"Click не доступен. ")
                                .ToString();
                            OperationService.AddErrorMessage(reason, "BelissimoPlugin", TimeSpan.FromSeconds(10));
                            Logger.Warning(reason);
                            if (isDelivery)
                            {
                                OperationService.SetDeliveryProblem(reason, order);
                            }
                            else
                            {
                                OperationService.Print(reason);
                            }
                            SendQueue.Dequeue(sendOrder.OrderId);
                            return;
                        }
                    }
                    else
                    {
                        var log = new StringBuilder()
                            .AppendLine($"Для заказа номер телефона не был указан.")
                            .ToString();

                        OperationService.AddNotificationMessage(log, "BelissimoPlugin", TimeSpan.FromSeconds(5));
                        Logger.Info(log);

                        if (!isDelivery)
                        {
                            // Without a phone no invoice is created; the QR code encodes a pay
                            // link built from the same total and order id.
                            var message = new System.Xml.Linq.XElement("left",
                                new System.Xml.Linq.XElement("split", log),
                                new System.Xml.Linq.XElement("np"),
                                new System.Xml.Linq.XElement("split", "QR code для оплаты:"),
                                MerchantClient.GetPayLink(total, order.Id.ToString()).GetQrCode());

                            OperationService.Print(message);
                        }
                        else
                        {
                            // Сообщить водителю, чтобы подсказал клиенту отсканировать QR-код с чека. 
                            OperationService.SetDeliveryProblem(log, order);
                        }
                    }

                    // Установить ожиадние оплаты 
                    var nowDate = DateTimeProvider.Now;
                    // Click entries take their deadline from the same IPayMeConfig setting as
                    // PayMe entries.
                    var config = ConfigManager.ConfigDIController.Kernel.Get<ConfigManager.Models.IPayMeConfig>();

                    // Click entries set MerchantTransId to the order id in place of a ReceiptId.
                    AwaitingQueue.Enqueue(new AwaitingPayData
                    {
                        CreateDate = nowDate,
                        AwaitDate = nowDate.AddMinutes(config.WaitingForPaymentInMinutes),
                        IikoOrderId = order.Id,
                        MerchantTransId = order.Id,
                        Phone = sendOrder.Phone,
                        Service = sendOrder.Service,
                    });
                }
                else
                {
                    // When a product is missing, no invoice is made and no payment is awaited; the
                    // entry is only reported and then dropped below.
                    var reason = new StringBuilder()
                        .AppendLine("Ошибка оплаты")
                        .AppendLine($"Номер: {sendOrder.Phone}. ")
                        .AppendLine()
                        .AppendLine("Не указаны данные для данного заказа: ИКПУ, код упаковки продукта")
                        .ToString();
                    OperationService.AddErrorMessage(reason, "BelissimoPlugin", TimeSpan.FromSeconds(10));
                    Logger.Warning(reason);
                    if (isDelivery)
                    {
                        OperationService.SetDeliveryProblem(reason, order);
                    }
                    else
                    {
                        OperationService.Print(reason);
                    }
                }
                SendQueue.Dequeue(sendOrder.OrderId);
                return;
            }
            // Reached only when the service is neither PayMe nor Click; the entry is dropped
            // without any other action.
            SendQueue.Dequeue(sendOrder.OrderId);
        }
    }
}
