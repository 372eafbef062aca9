/*
 * Drives the send worker one pass at a time against the in-memory front and the local test
 * services. Each test installs a fresh front, which resets the DI kernels and clears the queues.
 * It then enqueues SendData, calls Elapsed on a worker built with isRun false, and checks where
 * the entry went: into the awaiting-pay queue, or dropped with a message, a print or an order
 * problem.
 */
using System;
using System.Linq;
using Ninject;
using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using Resto.Front.Api.InMemory;
using Workers;
using Xunit;

namespace PayMePlugin.Tests
{
    public class SendWorkerTests : IDisposable
    {
        private InMemoryFront _front = TestFront.Install();

        public void Dispose() => InMemoryFront.Uninstall();

        private static ISendQueue SendQueue => ClientsDIController.Kernel.Get<ISendQueue>();
        private static IAwaitingPayQueue AwaitingQueue => ClientsDIController.Kernel.Get<IAwaitingPayQueue>();

        private void Send(Order order, string phone, Service service)
        {
            SendQueue.Enqueue(new SendData { OrderId = order.Id, Phone = phone, Service = service });
            // One pass takes the head of the send queue. The assert after it requires that pass to
            // remove the entry whether it succeeded or failed.
            new SendWorker(isRun: false).Elapsed();
            Assert.False(SendQueue.Contains(order.Id));
        }

        [Fact]
        public void DeletedOrder_IsDroppedSoTheNextEntryIsSent()
        {
            // This id is not on the front, so the first pass has nothing to send and must drop the
            // entry; the second pass then handles the real order.
            SendQueue.Enqueue(new SendData { OrderId = Guid.NewGuid(), Phone = "+998901234567", Service = Service.PayMe });
            var next = _front.AddOrder(new Order());
            SendQueue.Enqueue(new SendData { OrderId = next.Id, Phone = "+998901234567", Service = Service.PayMe });

            new SendWorker(isRun: false).Elapsed();
            new SendWorker(isRun: false).Elapsed();

            Assert.True(AwaitingQueue.Contains(next.Id));
            Assert.Null(SendQueue.Peek());
        }

        [Fact]
        public void PayMe_HallOrder_CreatesReceiptSendsSmsPrintsQrAndAwaits()
        {
            var withPhone = _front.AddOrder(new Order());
            var withoutPhone = _front.AddOrder(new Order());

            Send(withPhone, "+998901234567", Service.PayMe);
            Send(withoutPhone, string.Empty, Service.PayMe);

            var awaiting = AwaitingQueue.Find(withPhone.Id);
            Assert.Equal(Service.PayMe, awaiting.Service);
            // The await window comes from waiting_for_payment_in_minutes, which is 15 in the test
            // config.
            Assert.Equal(awaiting.CreateDate.AddMinutes(15), awaiting.AwaitDate);
            var receipt = ClientsDIController.Kernel.Get<IReceiptClient>().GetReceipt(awaiting.ReceiptId);
            // The receipt amount is the order total in hundredths: 65 000 + 2 x 12 000 = 89 000,
            // and 89 000 x 100 = 8 900 000.
            Assert.Equal(8900000, receipt.Amount);
            Assert.True(_front.Said("Cмс сообщение было отправлено"));
            Assert.True(_front.PrintedText("http://127.0.0.1:18801/" + awaiting.ReceiptId));

            var noPhone = AwaitingQueue.Find(withoutPhone.Id);
            Assert.True(_front.Said("номер телефона не был указан"));
            // Without a phone no SMS goes out, but a receipt is still created and a QR code ending
            // in its id is printed.
            Assert.Contains(_front.Printed, p => p.Descendants("qrcode").Any(q => q.Value.EndsWith("/" + noPhone.ReceiptId)));
        }

        [Fact]
        public void PayMe_Delivery_ChargesItsCallCenterPaymentAndSetsAProblem()
        {
            var delivery = _front.AddOrder(new DeliveryOrder());
            delivery.Payments.Add(new PaymentItem { Sum = 50000, Type = _front.Type("PayMe КЦ") });
            delivery.Payments.Add(new PaymentItem { Sum = 39000, Type = _front.Type("Cash") });

            Send(delivery, string.Empty, Service.PayMe);

            var awaiting = AwaitingQueue.Find(delivery.Id);
            // Only the 50 000 call-center PayMe payment is charged, so 50 000 x 100 = 5 000 000;
            // the 39 000 cash payment is left out.
            Assert.Equal(5000000, ClientsDIController.Kernel.Get<IReceiptClient>().GetReceipt(awaiting.ReceiptId).Amount);
            Assert.True(delivery.HasProblem);
            Assert.Contains("номер телефона не был указан", delivery.ProblemComment);
            // For a delivery with no phone, the order is flagged with a problem instead of
            // anything being printed.
            Assert.Empty(_front.Printed);
        }

        [Fact]
        public void PayMe_ServerDown_ReportsAndDropsTheEntry()
        {
            // None of the test services listens on port 18809, so receipt creation fails.
            _front = TestFront.Install(json => json["server"] = "http://127.0.0.1:18809");
            var order = _front.AddOrder(new Order());

            Send(order, "+998901234567", Service.PayMe);

            Assert.True(_front.Said("PayMe не доступен"));
            Assert.True(_front.PrintedText("Ошибка создания чека"));
            Assert.False(AwaitingQueue.Contains(order.Id));
        }

        [Fact]
        public void Click_SendsInvoiceOrPrintsPayLinkAndAwaitsByOrderId()
        {
            var services = TestServices.Start();
            var withPhone = _front.AddOrder(new Order());
            var withoutPhone = _front.AddOrder(new Order());

            Send(withPhone, "+998901234567", Service.Click);
            Send(withoutPhone, null, Service.Click);

            var invoice = services.Click.Invoices[withPhone.Id.ToString()];
            Assert.Equal("+998901234567", (string)invoice["phone_number"]);
            // Click receives the plain sum, 89 000, not hundredths as PayMe does.
            Assert.Equal(89000m, (decimal)invoice["amount"]);
            Assert.Equal(withPhone.Id, AwaitingQueue.Find(withPhone.Id).MerchantTransId);
            Assert.True(_front.Said("Ссылка для оплаты была отправлена"));

            Assert.False(services.Click.Invoices.ContainsKey(withoutPhone.Id.ToString()));
            Assert.Equal(Service.Click, AwaitingQueue.Find(withoutPhone.Id).Service);
            // The printed document is markup, so in its text each & appears escaped as &amp;. The
            // values 101 and 202 are the click_service_id and click_merchant_id of the test
            // config.
            Assert.True(_front.PrintedText("services/pay?service_id=101&amp;merchant_id=202&amp;amount=89000.00&amp;transaction_param=" + withoutPhone.Id));
        }

        [Fact]
        public void Click_ProductUnknownToTheMenuService_ReportsMissingFiscalData()
        {
            var order = _front.AddOrder(new Order());
            // A product with no id matches nothing in the menu data, so the order lacks the fiscal
            // data Click needs.
            order.Items.Add(new OrderProductItem { Product = new Product { Name = "Off-menu" }, Price = 1000 });

            Send(order, "+998901234567", Service.Click);

            Assert.True(_front.Said("Не указаны данные для данного заказа"));
            Assert.False(TestServices.Start().Click.Invoices.ContainsKey(order.Id.ToString()));
            Assert.False(AwaitingQueue.Contains(order.Id));
        }
    }
}
