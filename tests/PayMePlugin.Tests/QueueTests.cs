/*
 * Checks the send, awaiting-pay and cooking queues, which keep their entries in the cache. Entries
 * come out oldest first by the time read from DateTimeProvider, which the tests shift to place
 * entries in time. Entries made in the same tick keep insertion order, and entries older than
 * three hours are dropped. Each queue can also find, check and dequeue an entry by order id. The
 * constructor clears the queues' cache regions, and Dispose restores the real clock so a failed
 * test cannot leave time shifted.
 */
using System;
using System.Linq;
using CacheManager;
using Ninject;
using PayMeRestClients;
using PayMeRestClients.Enums;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using PluginKernel.Providers;
using Xunit;

namespace PayMePlugin.Tests
{
    public class QueueTests : IDisposable
    {
        /// <summary>
        /// Index order here is enqueue order in EnqueueAll, so _orders[0] is the oldest entry.
        /// </summary>
        private readonly Guid[] _orders = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };

        public QueueTests()
        {
            TestConfig.Write();
            ClientsDIController.Reset();
            TestQueues.Clear();
        }

        public void Dispose() => DateTimeProvider.ResetCurrent();

        /// <summary>Enqueues the three orders a minute apart, oldest first.</summary>
        private void EnqueueAll(Action<Guid> enqueue)
        {
            // Starting ten minutes back puts all three entries in the past, well inside the
            // three-hour limit.
            var start = DateTime.Now.AddMinutes(-10);
            for (var i = 0; i < _orders.Length; i++)
            {
                DateTimeProvider.SetCurrent(start.AddMinutes(i));
                enqueue(_orders[i]);
            }
            // The asserts then run at the real current time.
            DateTimeProvider.ResetCurrent();
        }

        [Fact]
        public void SendQueue_IsFifoAndFindsByOrder()
        {
            var queue = ClientsDIController.Kernel.Get<ISendQueue>();
            EnqueueAll(id => queue.Enqueue(new SendData { OrderId = id, Phone = "+998901234567", Service = Service.Click }));

            Assert.Equal(_orders[0], queue.Peek().OrderId);
            Assert.Equal(Service.Click, queue.Find(_orders[1]).Service);
            Assert.Equal(_orders[1], queue.Dequeue(_orders[1]).OrderId);
            Assert.False(queue.Contains(_orders[1]));
            // Dequeuing an id that is already gone gives null, as do Dequeue and Peek on an empty
            // queue.
            Assert.Null(queue.Dequeue(_orders[1]));
            Assert.Equal(_orders[0], queue.Dequeue().OrderId);
            Assert.Equal(_orders[2], queue.Dequeue().OrderId);
            Assert.Null(queue.Dequeue());
            Assert.Null(queue.Peek());
        }

        [Fact]
        public void AwaitingPayQueue_IsFifoAndPeeksAtRandomAmongItsEntries()
        {
            var queue = ClientsDIController.Kernel.Get<IAwaitingPayQueue>();
            EnqueueAll(id => queue.Enqueue(new AwaitingPayData { IikoOrderId = id, MerchantTransId = id, ReceiptId = id.ToString("N") }));

            // PeekRandom may return any entry, so only membership is checked. It gives null once
            // the queue is empty.
            Assert.Contains(queue.PeekRandom().IikoOrderId, _orders);
            Assert.Equal(_orders[0], queue.Peek().IikoOrderId);
            Assert.Equal(_orders[2], queue.Find(_orders[2]).MerchantTransId);
            Assert.Equal(_orders[2], queue.Dequeue(_orders[2]).IikoOrderId);
            Assert.Equal(_orders[0], queue.Dequeue().IikoOrderId);
            Assert.True(queue.Contains(_orders[1]));
            Assert.Equal(_orders[1], queue.Dequeue().IikoOrderId);
            Assert.Null(queue.PeekRandom());
        }

        [Fact]
        public void DoCookingQueue_IsFifoAndFindsByOrder()
        {
            var queue = ClientsDIController.Kernel.Get<IDoCookingQueue>();
            EnqueueAll(id => queue.Enqueue(new CookingOrderData { OrderId = id }));

            Assert.Equal(_orders[0], queue.Peek().OrderId);
            Assert.Equal(_orders[1], queue.Find(_orders[1]).OrderId);
            Assert.Equal(_orders[2], queue.Dequeue(_orders[2]).OrderId);
            Assert.Equal(_orders[0], queue.Dequeue().OrderId);
            Assert.True(queue.Contains(_orders[1]));
            Assert.False(queue.Contains(_orders[2]));
        }

        [Fact]
        public void Queues_KeepEntriesEnqueuedInTheSameTickInOrder()
        {
            var send = ClientsDIController.Kernel.Get<ISendQueue>();
            var awaiting = ClientsDIController.Kernel.Get<IAwaitingPayQueue>();
            var cooking = ClientsDIController.Kernel.Get<IDoCookingQueue>();

            // All entries share one timestamp, so only insertion order can decide which comes out
            // first.
            DateTimeProvider.SetCurrent(DateTime.Now);
            foreach (var id in _orders)
            {
                send.Enqueue(new SendData { OrderId = id });
                awaiting.Enqueue(new AwaitingPayData { IikoOrderId = id });
                cooking.Enqueue(new CookingOrderData { OrderId = id });
            }
            DateTimeProvider.ResetCurrent();

            Assert.Equal(_orders, _orders.Select(_ => send.Dequeue().OrderId));
            Assert.Equal(_orders, _orders.Select(_ => awaiting.Dequeue().IikoOrderId));
            Assert.Equal(_orders, _orders.Select(_ => cooking.Dequeue().OrderId));
        }

        [Fact]
        public void Queues_DropEntriesAfterThreeHours()
        {
            var send = ClientsDIController.Kernel.Get<ISendQueue>();
            var awaiting = ClientsDIController.Kernel.Get<IAwaitingPayQueue>();
            var cooking = ClientsDIController.Kernel.Get<IDoCookingQueue>();

            // 3 h 1 min ago is past the three-hour limit, so this entry vanishes from all three
            // queues. The 2 h 50 min one is not past it and becomes the send queue's head.
            DateTimeProvider.SetCurrent(DateTime.Now.AddHours(-3).AddMinutes(-1));
            send.Enqueue(new SendData { OrderId = _orders[0] });
            awaiting.Enqueue(new AwaitingPayData { IikoOrderId = _orders[0] });
            cooking.Enqueue(new CookingOrderData { OrderId = _orders[0] });
            DateTimeProvider.SetCurrent(DateTime.Now.AddHours(-2).AddMinutes(-50));
            send.Enqueue(new SendData { OrderId = _orders[1] });
            DateTimeProvider.ResetCurrent();

            Assert.False(send.Contains(_orders[0]));
            Assert.False(awaiting.Contains(_orders[0]));
            Assert.False(cooking.Contains(_orders[0]));
            Assert.Equal(_orders[1], send.Peek().OrderId);
        }
    }

    /// <summary>
    /// Clears queue state directly in the cache by region name, so each test starts from empty
    /// queues whatever earlier tests left behind.
    /// </summary>
    internal static class TestQueues
    {
        /// <summary>Empties the three queues' cache regions.</summary>
        public static void Clear()
        {
            var cache = CacheDIController.Kernel.Get<ICache>();
            // The send queue's region is given as a literal, the other two by class name. Keys are
            // copied with ToList before removal, so the cache does not change while its key list
            // is being read.
            foreach (var region in new[] { "SendQueue", nameof(AwaitingPayQueue), nameof(DoCookingQueue) })
                foreach (var key in cache.GetKeys(region).ToList())
                    cache.RemoveValue(key, region);
        }
    }
}
