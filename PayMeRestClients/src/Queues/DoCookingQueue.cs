/*
 * Holds orders waiting to be cooked as a first-in, first-out queue in its own cache region.
 * Entries are indented JSON keyed by enqueue ticks and expire after three hours. Peek and Dequeue
 * take the smallest numeric key. The Guid-based lookups match on OrderId by deserializing every
 * non-blank entry.
 */
using System;
using System.Linq;
using CacheManager;
using Newtonsoft.Json;
using Ninject;
using PayMeRestClients.Queues.Models;
using PluginKernel.Extensions;
using PluginKernel.Providers;

namespace PayMeRestClients.Queues
{
    public class DoCookingQueue : IDoCookingQueue
    {
        private const string ModuleName = nameof(DoCookingQueue);

        /// <summary>
        /// Fetched from the kernel on each use.
        /// </summary>
        private ICache Cache => CacheManager.CacheDIController.Kernel.Get<ICache>();

        public DoCookingQueue()
        { }

        public void Enqueue(CookingOrderData cookingOrderData)
        {
            var enqueueTime = DateTimeProvider.Now;
            // A key already taken within the same tick moves on by one tick, so no entry is
            // overwritten.
            var ticks = enqueueTime.Ticks;
            while (Cache.Contains(ticks.ToString(), ModuleName)) ticks++;
            var enqueueTicks = ticks.ToString();
            // The expiry is three hours after the clock reading, even if the tick key was moved
            // forward.
            var expiration = enqueueTime.AddHours(3);
            Cache.SetValue(enqueueTicks, cookingOrderData.ToJson(Formatting.Indented), ModuleName, expiration);
        }

        public CookingOrderData Peek()
        {
            // The sort is numeric: as strings, "900" would sort after "1000".
            var queue = Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => (Key: long.Parse(item.Key), Data: item.Value.JsonDeserialize<CookingOrderData>()))
                .OrderBy(item => item.Key);

            // Returns null when the region has no non-blank entries.
            return queue.FirstOrDefault().Data;
        }

        public CookingOrderData Dequeue()
        {
            try
            {
                var keys = Cache.GetKeys(ModuleName)
                    .Select(key => long.Parse(key));
                if (keys != null && keys.Any())
                {
                    // For example, with keys 638000000000000005 and 638000000000000002, the second
                    // is removed as the oldest.
                    var min = keys.Min().ToString();
                    // Peek must run before RemoveValue so the entry being dequeued is still there
                    // to read.
                    var data = Peek();
                    Cache.RemoveValue(min, ModuleName);
                    return data;
                }

                return null;
            }
            catch (InvalidOperationException)
            { return null; }
        }

        public CookingOrderData Dequeue(Guid orderId)
        {
            try
            {
                // The first entry whose OrderId matches, in the cache's own enumeration order, is
                // the one removed.
                var target = Cache.GetAll(ModuleName)
                    .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                    .Select(item => new { item.Key, Value = item.Value.JsonDeserialize<CookingOrderData>() })
                    .FirstOrDefault(item => item.Value.OrderId == orderId);

                if (target == null)
                    return null;

                Cache.RemoveValue(target.Key, ModuleName);
                return target.Value;
            }
            catch (InvalidOperationException)
            { return null; }
        }

        /// <summary>
        /// Lookup only: nothing is removed.
        /// </summary>
        public CookingOrderData Find(Guid orderId)
        {
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => item.Value.JsonDeserialize<CookingOrderData>())
                .FirstOrDefault(item => item.OrderId == orderId);
        }

        /// <summary>
        /// Returns false for an empty region.
        /// </summary>
        public bool Contains(Guid orderId)
        {
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => item.Value.JsonDeserialize<CookingOrderData>())
                .Any(item => item.OrderId == orderId);
        }
    }
}
