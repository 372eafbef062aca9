/*
 * Runs the cooking flow against an in-memory front. A detect worker puts PayMe КЦ deliveries that
 * have a cached receipt id and are due soon into the cooking queue. A second worker takes them off
 * the queue, prints and starts cooking their items, and moves their kitchen items to Processing1.
 * Other tests call the order extensions directly, check which modifiers of a compound kitchen item
 * get moved, and check that an order open in an editor stays queued. Each test installs a fresh
 * front and uninstalls it in Dispose, so no state carries over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Ninject;
using PayMePlugin.Extensions;
using PayMeRestClients;
using PayMeRestClients.Queues;
using Resto.Front.Api;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.InMemory;
using Workers;
using Xunit;

namespace PayMePlugin.Tests
{
    public class CookingWorkerTests : IDisposable
    {
        private readonly InMemoryFront _front = TestFront.Install();

        public void Dispose() => InMemoryFront.Uninstall();

        /// <summary>
        /// Builds a delivery due in 40 minutes and paid in full (ResultSum) with the PayMe КЦ type.
        /// No receipt id is cached for it yet.
        /// </summary>
        private DeliveryOrder PayMeDelivery()
        {
            var delivery = _front.AddOrder(new DeliveryOrder { ExpectedDeliverTime = DateTime.Now.AddMinutes(40) });
            delivery.Payments.Add(new PaymentItem { Sum = delivery.ResultSum, Type = _front.Type("PayMe КЦ") });
            return delivery;
        }

        [Fact]
        public void PaidDeliveryDueWithinTheHour_IsQueuedPrintedAndCooked()
        {
            var paid = PayMeDelivery();
            // The cached receipt id is the only thing that sets paid apart from unpaid. The later
            // delivery is due in three hours, outside the window that the 40-minute ones fall
            // into.
            paid.AddReceiptIdToCache("receipt-of-" + paid.Id);
            var unpaid = PayMeDelivery();
            var later = _front.AddOrder(new DeliveryOrder { ExpectedDeliverTime = DateTime.Now.AddHours(3) });
            var cookingQueue = ClientsDIController.Kernel.Get<IDoCookingQueue>();

            // Elapsed is called directly, so exactly one pass runs in the test thread before the
            // asserts.
            new TimeToCookingDetectWorker(isRun: false).Elapsed();

            Assert.True(cookingQueue.Contains(paid.Id));
            Assert.False(cookingQueue.Contains(unpaid.Id));
            Assert.False(cookingQueue.Contains(later.Id));

            new DoCookingWorker(isRun: false).Elapsed();

            Assert.False(cookingQueue.Contains(paid.Id));
            Assert.All(paid.Items, item =>
            {
                Assert.NotNull(item.PrintTime);
                Assert.NotNull(item.CookingStartTime);
                Assert.Equal(OrderItemStatus.CookingStarted, item.Status);
            });
            var kitchenOrder = _front.KitchenOrders.Single(k => k.BaseOrderId == paid.Id);
            Assert.All(kitchenOrder.Items.Cast<KitchenProductItem>(), item => Assert.Equal(KitchenOrderItemProcessingStatus.Processing1, item.ProcessingStatus));
            Assert.All(unpaid.Items, item => Assert.Equal(OrderItemStatus.Added, item.Status));
        }

        [Fact]
        public void DoCooking_StartsCookingOfAHallOrderToo()
        {
            var order = _front.AddOrder(new Order());

            order.DoCooking();

            Assert.All(order.Items, item => Assert.Equal(OrderItemStatus.CookingStarted, item.Status));
        }

        [Fact]
        public void KitchenScreenCooking_MovesEachSeparateModifierOfACompoundItemOnce()
        {
            // Modifiers are separate unless told otherwise. notSeparate is the one that must be
            // left out of the move.
            IKitchenOrderModifierItem Modifier(bool separate = true) => Mock.Of<IKitchenOrderModifierItem>(m => m.IsSeparate == separate);
            var common = Modifier();
            var primary = Modifier();
            var secondary = Modifier();
            var notSeparate = Modifier(false);
            var compound = Mock.Of<IKitchenOrderCompoundItem>(c =>
                c.CommonModifiers == new List<IKitchenOrderModifierItem> { common, notSeparate } &&
                c.PrimaryComponent.Modifiers == new List<IKitchenOrderModifierItem> { primary } &&
                c.SecondaryComponent.Modifiers == new List<IKitchenOrderModifierItem> { secondary });
            var order = _front.AddOrder(new Order());
            var kitchenOrder = new KitchenOrder { BaseOrderId = order.Id, Items = new List<IKitchenOrderCookingItem> { compound } };
            var operations = new Mock<IOperationService>();
            operations.Setup(o => o.GetKitchenOrders()).Returns(new List<IKitchenOrder> { kitchenOrder });
            // Swaps in a mocked operation service so the extension finds this kitchen order and
            // its call can be verified.
            PluginContext.Operations = operations.Object;

            order.DoKitchenScreenCooking();

            // Expects one call carrying common, primary and secondary in that order, each once,
            // with the non-separate modifier dropped.
            operations.Verify(o => o.ChangeKitchenOrderItemsProcessingStatus(kitchenOrder, kitchenOrder.Items,
                It.Is<IReadOnlyList<IKitchenOrderModifierItem>>(m => m.SequenceEqual(new[] { common, primary, secondary })),
                KitchenOrderItemProcessingStatus.Processing1));
        }

        [Fact]
        public void DeliveryOpenInAnEditor_IsRequeued()
        {
            var paid = PayMeDelivery();
            var cookingQueue = ClientsDIController.Kernel.Get<IDoCookingQueue>();
            cookingQueue.Enqueue(new PayMeRestClients.Queues.Models.CookingOrderData { OrderId = paid.Id });
            // With the order open in an editor the worker cannot finish it. It shows the user a
            // message with that text and leaves the order in the queue for a later pass.
            paid.IsOpenInEditor = true;

            new DoCookingWorker(isRun: false).Elapsed();

            Assert.True(_front.Said("закройте окно редактора"));
            Assert.True(cookingQueue.Contains(paid.Id));
        }
    }
}
