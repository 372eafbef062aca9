/*
 * Tests the order extensions that keep per-order state in the cache: a payments snapshot, a
 * problem flag, a receipt id and a payment id. It also tests the operation-service helpers that
 * find payment types by name and kind, fetch admin credentials and print markup. Change checks
 * compare the live order with what was last cached, and each Add...ToCache call sets the new
 * baseline. A missing payment type or a failed PIN lookup is shown to the user and then thrown.
 * Each test works on a freshly installed in-memory front.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using NinjectKernel;
using Ninject;
using PayMePlugin.Extensions;
using PluginKernel.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.InMemory;
using Xunit;

namespace PayMePlugin.Tests
{
    public class PluginKernelTests : IDisposable
    {
        private readonly InMemoryFront _front = TestFront.Install();

        public void Dispose() => InMemoryFront.Uninstall();

        [Fact]
        public void PaymentsChange_IsDetectedAgainstTheCachedSnapshot()
        {
            var order = _front.AddOrder(new Order());
            // With no snapshot cached, payments count as changed.
            Assert.True(order.IsPaymentsChanged());

            order.AddOrderPaymentsToCache();
            Assert.False(order.IsPaymentsChanged());

            order.Payments.Add(new PaymentItem { Sum = 100, Type = _front.Type("Cash") });
            Assert.True(order.IsPaymentsChanged());
            order.AddOrderPaymentsToCache();
            // Changing the sum of an existing payment also counts, so the check looks at sums and
            // not only at the number of payments.
            order.Payments[0].Sum = 90;
            Assert.True(order.IsPaymentsChanged());
        }

        [Fact]
        public void ProblemChange_IsDetectedAgainstTheCachedFlag()
        {
            var delivery = _front.AddOrder(new DeliveryOrder());
            // With nothing cached the previous state counts as no problem.
            Assert.False(delivery.IsProblemChanged());
            // An order created with a problem differs from the no-problem default, so it reports a
            // change.
            Assert.True(_front.AddOrder(new DeliveryOrder { HasProblem = true }).IsProblemChanged());

            delivery.AddOrderProblemToCache();
            Assert.False(delivery.IsProblemChanged());

            // SetDeliveryProblem sets both the flag and the comment on the order.
            _front.SetDeliveryProblem("Courier late", delivery);
            Assert.True(delivery.HasProblem);
            Assert.Equal("Courier late", delivery.ProblemComment);
            Assert.True(delivery.IsProblemChanged());
        }

        [Fact]
        public void ReceiptAndPaymentIds_AreKeptPerOrder()
        {
            var order = _front.AddOrder(new Order());
            Assert.Null(order.GetReceiptIdFromCache());
            Assert.Null(order.GetPaymentIdFromCache());
            // A blank receipt id is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => order.AddReceiptIdToCache(" "));

            order.AddReceiptIdToCache("receipt-1");
            order.AddPaymentIdToCache(4242);

            Assert.Equal("receipt-1", order.GetReceiptIdFromCache());
            Assert.Equal(4242, order.GetPaymentIdFromCache());
            Assert.True(order.IsSavedOnCurrentTerminal());
        }

        [Fact]
        public void PaymentTypes_AreFoundByNameAndKind()
        {
            var operations = PluginDIController.Kernel.Get<IOperationService>();

            Assert.Same(_front.Type("PayMe"), operations.GetPayMePaymentType());
            Assert.Same(_front.Type("Click"), operations.GetClickPaymentType());
            Assert.Same(_front.Type("PayMe КЦ"), operations.GetPayMeCallCenterPaymentType());
            Assert.Same(_front.Type("Click КЦ"), operations.GetClickCallCenterPaymentType());

            // A hall type of another kind does not count.
            _front.Type("PayMe").Kind = Resto.Front.Api.Data.Payments.PaymentTypeKind.Card;
            // Removing a type also makes its lookup throw. Each failure shows a message naming the
            // missing type.
            _front.PaymentTypes.Remove(_front.Type("Click КЦ"));
            Assert.Throws<InvalidOperationException>(() => operations.GetPayMePaymentType());
            Assert.Throws<InvalidOperationException>(() => operations.GetClickCallCenterPaymentType());
            Assert.True(_front.Said("Не найден тип оплаты \"PayMe\""));
            Assert.True(_front.Said("Не найден тип оплаты \"Click КЦ\""));
        }

        [Fact]
        public void Credentials_WrongPinIsReportedAndRethrown()
        {
            Assert.NotNull(_front.GetCredentials());

            // With no user left for the PIN, the lookup shows a message and rethrows
            // AuthenticationException.
            _front.UsersByPin.Clear();
            Assert.Throws<AuthenticationException>(() => _front.GetCredentials());
            Assert.True(_front.Said("Не найдена учетная запись администратора"));
        }

        [Fact]
        public void Print_SendsMarkupToTheDocumentPrinter()
        {
            _front.Print("plain text");
            // Plain text is printed inside a left element. GetQrCode markup carries a size
            // attribute of medium.
            _front.Print("pay here".GetQrCode());

            Assert.Equal("plain text", _front.Printed[0].Element("left").Value);
            Assert.Equal("medium", (string)_front.Printed[1].Attribute("size"));
            // LimitLength keeps the first four characters. ToJson turns null into an empty string.
            Assert.Equal("abcd", "abcdef".LimitLength(4));
            Assert.Equal(string.Empty, ((object)null).ToJson());
        }
    }
}
