/*
 * Runs the PayMe receipt client and the Click merchant client from the clients kernel against
 * local HTTP services. A receipt goes from Created to Canceled, or to Paid once the service marks
 * it paid. Each failure shown, whether an unknown id, a wrong password or a server on another
 * port, comes back as ReceiptState.Error instead of an exception. The merchant test follows an
 * invoice from Waiting to Confirmed through the pay link, then submits fiscal data and reads what
 * the service received. The constructor rewrites the default config and resets the kernel, so one
 * test's config changes do not carry over.
 */
using System;
using System.Linq;
using ClickRestClients;
using ClickRestClients.Enums;
using ClickRestClients.Models;
using Ninject;
using PayMeRestClients;
using PayMeRestClients.Enums;
using Xunit;

namespace PayMePlugin.Tests
{
    public class PaymentClientTests
    {
        private readonly Services.StandIns _services;

        public PaymentClientTests()
        {
            _services = TestServices.Start();
            TestConfig.Write();
            ClientsDIController.Reset();
        }

        [Fact]
        public void ReceiptClient_CreatesSendsChecksCancelsAndGetsReceipts()
        {
            var client = ClientsDIController.Kernel.Get<IReceiptClient>();
            var orderId = Guid.NewGuid().ToString();

            // 123.45 comes back as an Amount of 12345, so amounts are in hundredths. The order id
            // travels as the order_id account field.
            var receipt = client.CreateReceipt(orderId, 123.45m);
            Assert.Equal(ReceiptState.Created, receipt.State);
            Assert.Equal(12345, receipt.Amount);
            Assert.Equal(orderId, receipt.Account.Single(a => a.Name == "order_id").Value);

            Assert.True(client.SendSmsInvoice(receipt.Id, "+998901234567"));
            Assert.Equal(ReceiptState.Created, client.CheckReceipt(receipt.Id));
            Assert.Equal(ReceiptState.Canceled, client.CancelReceipt(receipt.Id).State);
            Assert.Equal(ReceiptState.Canceled, client.GetReceipt(receipt.Id).State);

            var paid = client.CreateReceipt(orderId, 10m);
            // Asks the service to mark this receipt paid, which CheckReceipt then reports.
            TestServices.PayMeReceipt(paid.Id);
            Assert.Equal(ReceiptState.Paid, client.CheckReceipt(paid.Id));
        }

        [Fact]
        public void ReceiptClient_FailuresComeBackAsErrors()
        {
            var client = ClientsDIController.Kernel.Get<IReceiptClient>();

            Assert.Equal(ReceiptState.Error, client.GetReceipt("unknown").State);
            Assert.Equal(ReceiptState.Error, client.CheckReceipt("unknown"));
            Assert.Equal(ReceiptState.Error, client.CheckReceipt(null));
            Assert.False(client.SendSmsInvoice("unknown", "+998901234567"));

            // The X-Auth header is checked by the server.
            TestConfig.Write(json => json["cash_register_password"] = "wrong");
            Assert.Equal(ReceiptState.Error, ClientsDIController.Kernel.Get<IReceiptClient>().CreateReceipt("order", 10m).State);

            // With the server setting moved to port 18809, the call still returns a receipt, in
            // Error state and with an error message set.
            TestConfig.Write(json => json["server"] = "http://127.0.0.1:18809");
            var down = ClientsDIController.Kernel.Get<IReceiptClient>().CreateReceipt("order", 10m);
            Assert.Equal(ReceiptState.Error, down.State);
            Assert.NotNull(down.Error.Message);
        }

        [Fact]
        public void MerchantClient_InvoicePayLinkStatusAndFiscalData()
        {
            var client = ClientsDIController.Kernel.Get<IMerchantClient>();
            var transId = Guid.NewGuid().ToString();

            Assert.True(client.CreateInvoice("+998901234567", 77000m, transId));
            Assert.Equal(77000m, (decimal)_services.Click.Invoices[transId]["amount"]);
            Assert.Equal(PaymentStatus.Waiting, client.GetPaymentStatus(transId).PaymentStatus);

            var link = client.GetPayLink(77000m, transId);
            // The link carries the service and merchant ids and the amount with two decimals.
            // Opening it makes the service confirm the payment.
            Assert.StartsWith("http://127.0.0.1:18802/services/pay?service_id=101&merchant_id=202&amount=77000.00", link);
            TestServices.OpenPayLink(link);

            var status = client.GetPaymentStatus(transId);
            Assert.Equal(PaymentStatus.Confirmed, status.PaymentStatus);
            Assert.NotEqual(0, status.PaymentId);

            // Cash 77000 arrives as received_ecash 7700000, so the client scales it by 100. The
            // item's TIN passes through unchanged.
            var fiscal = new FiscalRequest
            {
                PaymentId = status.PaymentId,
                Cash = 77000,
                Items = new System.Collections.Generic.List<FiscalItem>
                {
                    new FiscalItem { Name = "Cola 0.5", SPIC = "02202001001000000", PackageCode = "4780000000035", Units = 2, Amount = 1, Price = 7700000, CommissionInfo = new CommissionInfo { TIN = "301234567" } }
                }
            };
            Assert.True(client.PaymentFiscalization(fiscal));
            var submitted = _services.Click.FiscalSubmissions.Last();
            Assert.Equal(status.PaymentId, (int)submitted["payment_id"]);
            Assert.Equal(7700000L, (long)submitted["received_ecash"]);
            Assert.Equal("301234567", (string)submitted["items"][0]["CommissionInfo"]["TIN"]);

            // The same request with its items removed is refused.
            fiscal.Items.Clear();
            Assert.False(client.PaymentFiscalization(fiscal));
        }

        [Fact]
        public void MerchantClient_WrongSecretKeyIsRefused()
        {
            // With a wrong secret key, invoice creation returns false and status lookups return
            // PaymentStatus.Error.
            TestConfig.Write(json => json["click_secret_key"] = "wrong");
            var client = ClientsDIController.Kernel.Get<IMerchantClient>();

            Assert.False(client.CreateInvoice("+998901234567", 1000m, Guid.NewGuid().ToString()));
            Assert.Equal(PaymentStatus.Error, client.GetPaymentStatus(Guid.NewGuid().ToString()).PaymentStatus);
        }
    }
}
