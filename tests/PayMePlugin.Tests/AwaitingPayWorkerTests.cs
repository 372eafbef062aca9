/*
 * Drives single passes of AwaitingPayWorker against an in-memory front and checks what each pass
 * does to a queued order. Each test adds an order, queues an AwaitingPayData for it in the queue
 * from ClientsDIController.Kernel, and calls Elapsed once. It then checks the order's payments and
 * status, what the front printed or said, and whether the entry left the queue. PayMe cases
 * create, and optionally pay, a receipt through IReceiptClient, while Click cases create an
 * invoice and open the pay link, or leave nothing paid. An AwaitDate ahead of now keeps an entry
 * waiting, and one behind now makes it overdue.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ClickRestClients;
using Ninject;
using PayMePlugin.Extensions;
using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using PluginKernel.Providers;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.InMemory;
using Workers;
using Xunit;

namespace PayMePlugin.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the field initializer installs a fresh
    /// in-memory front per test and Dispose uninstalls it. Tests in this assembly never run in
    /// parallel, so only one front is installed at a time.
    /// </summary>
    public class AwaitingPayWorkerTests : IDisposable
    {
        private readonly InMemoryFront _front = TestFront.Install();

        public void Dispose() => InMemoryFront.Uninstall();

        /// <summary>
        /// This is resolved anew on each use. The test enqueues through this kernel and expects the
        /// worker to read the same queue, which the Contains checks after Elapsed rely on.
        /// </summary>
        private static IAwaitingPayQueue AwaitingQueue => ClientsDIController.Kernel.Get<IAwaitingPayQueue>();

        private static AwaitingPayData AwaitPayMe(Order order, bool paid, DateTime awaitDate)
        {
            var client = ClientsDIController.Kernel.Get<IReceiptClient>();
            var receipt = client.CreateReceipt(order.Id.ToString(), order.ResultSum);
            if (paid) TestServices.PayMeReceipt(receipt.Id);
            var data = new AwaitingPayData { IikoOrderId = order.Id, ReceiptId = receipt.Id, Phone = "+998901234567", Service = Service.PayMe, AwaitDate = awaitDate };
            AwaitingQueue.Enqueue(data);
            return data;
        }

        [Fact]
        public void PayMe_PaidReceipt_PaysTheOrderWithPayMe()
        {
            var order = _front.AddOrder(new Order());
            var data = AwaitPayMe(order, paid: true, DateTime.Now.AddMinutes(15));

            // A direct call to Elapsed runs exactly one pass, so the asserts below see its outcome
            // without waiting on any timer.
            new AwaitingPayWorker(isRun: false).Elapsed();

            Assert.Equal(data.ReceiptId, order.GetReceiptIdFromCache());
            Assert.Equal(_front.Type("PayMe").Id, order.Payments.Single().Type.Id);
            // The sum is 89000 because AwaitPayMe created the receipt for order.ResultSum of a new
            // order.
            Assert.Equal(89000m, order.Payments.Single().Sum);
            Assert.Equal(OrderStatus.Closed, order.Status);
            Assert.False(AwaitingQueue.Contains(order.Id));
        }

        [Fact]
        public void PayMe_DeadlinePassedUnpaid_CancelsTheReceiptAndPrintsAMessage()
        {
            var order = _front.AddOrder(new Order());
            // The deadline is one minute behind now and the receipt is left unpaid, so this pass
            // must treat it as overdue.
            var data = AwaitPayMe(order, paid: false, DateTime.Now.AddMinutes(-1));

            new AwaitingPayWorker(isRun: false).Elapsed();

            Assert.Equal(ReceiptState.Canceled, ClientsDIController.Kernel.Get<IReceiptClient>().GetReceipt(data.ReceiptId).State);
            Assert.True(_front.PrintedText("мин. не прошла"));
            Assert.False(AwaitingQueue.Contains(order.Id));
            Assert.Equal(OrderStatus.New, order.Status);
        }

        [Fact]
        public void PayMe_StatusUnavailableAtDeadline_ReportsIt()
        {
            var order = _front.AddOrder(new DeliveryOrder());
            AwaitingQueue.Enqueue(new AwaitingPayData { IikoOrderId = order.Id, ReceiptId = "unknown", Service = Service.PayMe, AwaitDate = DateTime.Now.AddMinutes(-1) });

            new AwaitingPayWorker(isRun: false).Elapsed();

            // Past the deadline, the failure lands on the order as a problem with this comment,
            // and the entry is still dropped from the queue.
            Assert.True(order.HasProblem);
            Assert.Contains("Неудается получить статус оплаты заказа", order.ProblemComment);
            Assert.False(AwaitingQueue.Contains(order.Id));
        }

        [Fact]
        public void PayMe_OrderOpenInAnEditor_IsRequeued()
        {
            var order = _front.AddOrder(new Order());
            AwaitPayMe(order, paid: true, DateTime.Now.AddMinutes(15));
            // The receipt is paid, but the order is open in an editor. The worker must ask for the
            // editor to be closed, add no payment, and keep the entry for a later pass.
            order.IsOpenInEditor = true;

            new AwaitingPayWorker(isRun: false).Elapsed();

            Assert.True(_front.Said("закройте окно редактора"));
            Assert.Empty(order.Payments);
            Assert.True(AwaitingQueue.Contains(order.Id));
        }

        [Fact]
        public void Click_ConfirmedPayment_SendsFiscalDataAndPaysTheOrderWithClick()
        {
            var services = TestServices.Start();
            var order = _front.AddOrder(new Order());
            // Adds half a cheesecake at 28001 to the new order: 28001 × 0.5 = 14000.50. With the
            // 89000 a new order totals, that makes 103000.50.
            order.Items.Add(new OrderProductItem { Product = new Product { Id = TestServices.Cheesecake, TaxPercent = 12 }, Price = 28001, Amount = 0.5m });
            var merchant = ClientsDIController.Kernel.Get<IMerchantClient>();
            Assert.True(merchant.CreateInvoice("+998901234567", order.ResultSum, order.Id.ToString()));
            TestServices.OpenPayLink(merchant.GetPayLink(order.ResultSum, order.Id.ToString()));
            AwaitingQueue.Enqueue(new AwaitingPayData { IikoOrderId = order.Id, MerchantTransId = order.Id, Service = Service.Click, AwaitDate = DateTime.Now.AddMinutes(15) });

            new AwaitingPayWorker(isRun: false).Elapsed();

            var paymentId = order.GetPaymentIdFromCache();
            Assert.NotNull(paymentId);
            Assert.Equal(_front.Type("Click").Id, order.Payments.Single().Type.Id);
            Assert.Equal(OrderStatus.Closed, order.Status);

            // Fiscal data goes out in the background.
            var clock = Stopwatch.StartNew();
            // Polls every 50 ms for at most 10 seconds. If nothing arrives, Single below throws
            // and the test fails.
            while (!services.Click.FiscalSubmissions.Any(f => (int)f["payment_id"] == paymentId) && clock.Elapsed < TimeSpan.FromSeconds(10))
                Thread.Sleep(50);
            var fiscal = services.Click.FiscalSubmissions.Single(f => (int)f["payment_id"] == paymentId);
            // 10300050 is 103000.50 × 100, the order total worked out above.
            Assert.Equal(10300050, (long)fiscal["received_ecash"]);
            // Half a cheesecake goes out as Amount 500, that is 0.5 × 1000.
            Assert.Equal(500, (int)fiscal["items"].Single(i => (string)i["SPIC"] == "10905001001000000")["Amount"]);
            var cola = fiscal["items"].Single(i => (string)i["SPIC"] == "02202001001000000");
            Assert.Equal("4780000000035", (string)cola["PackageCode"]);
            Assert.Equal(2, (int)cola["Units"]);
            // Two units go out as Amount 2000 (2 × 1000), and the VAT of 288000 below is 12% of
            // the Price 2400000.
            Assert.Equal(2000, (int)cola["Amount"]);
            Assert.Equal(2400000, (long)cola["Price"]);
            Assert.Equal(288000, (long)cola["VAT"]);
            Assert.Equal("301234567", (string)cola["CommissionInfo"]["TIN"]);
        }

        [Fact]
        public void Click_DeadlinePassedWhileWaiting_ReportsIt()
        {
            var order = _front.AddOrder(new Order());
            AwaitingQueue.Enqueue(new AwaitingPayData { IikoOrderId = order.Id, MerchantTransId = order.Id, Service = Service.Click, AwaitDate = DateTime.Now.AddMinutes(-1) });

            new AwaitingPayWorker(isRun: false).Elapsed();

            Assert.True(_front.PrintedText("мин. не прошла"));
            Assert.False(AwaitingQueue.Contains(order.Id));
            Assert.Empty(order.Payments);
        }
    }
}
