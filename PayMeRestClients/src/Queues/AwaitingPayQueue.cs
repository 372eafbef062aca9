/*
 * Keeps a first-in, first-out queue of awaiting-payment orders in a cache region named after the
 * class. Each entry is stored as indented JSON under its enqueue time in ticks, and that key also
 * gives the order. Enqueue writes with a three-hour expiry. Peek and Dequeue use the smallest key,
 * PeekRandom picks any entry, and the order-id methods scan and deserialize every non-blank entry.
 * The cache is resolved from the kernel on every access, so all instances address the same region
 * name.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Ninject;
using PluginKernel.Extensions;
using PluginKernel.Providers;
using PeanutButter.RandomGenerators;
using CacheManager;
using PayMeRestClients.Queues.Models;

namespace PayMeRestClients.Queues
{
    public class AwaitingPayQueue : IAwaitingPayQueue
    {
        private const string ModuleName = nameof(AwaitingPayQueue);

        /// <summary>
        /// Resolved on every read rather than kept in a field.
        /// </summary>
        private ICache Cache => CacheManager.CacheDIController.Kernel.Get<ICache>();
        public AwaitingPayQueue()
        {
        }

        public void Enqueue(AwaitingPayData awaitingData)
        {
            // A key already taken within the same tick moves on by one tick, so no entry is
            // overwritten.
            var enqueueTime = DateTimeProvider.Now;
            // For example, if the current tick 638000000000000000 is already a key,
            // 638000000000000001 is tried next.
            var ticks = enqueueTime.Ticks;
            while (Cache.Contains(ticks.ToString(), ModuleName)) ticks++;
            var enqueueTicks = ticks.ToString();
            // The expiry counts from the clock time, not from the possibly bumped tick key.
            var expiration = enqueueTime.AddHours(3);
            Cache.SetValue(enqueueTicks, awaitingData.ToJson(Formatting.Indented), ModuleName, expiration);
        }

        public AwaitingPayData Peek()
        {
            // Blank values are skipped. Keys are compared as numbers, not strings, and a key that
            // is not a long makes long.Parse throw.
            var queue = Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => (Key: long.Parse(item.Key), Data: item.Value.JsonDeserialize<AwaitingPayData>()))
                .OrderBy(item => item.Key);

            // On an empty queue FirstOrDefault yields the default tuple, whose Data is null.
            return queue.FirstOrDefault().Data;
        }

        public AwaitingPayData PeekRandom()
        {
            var queue = Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .OrderBy(item => long.Parse(item.Key))
                .Select(item => item.Value.JsonDeserialize<AwaitingPayData>())
                .ToList();
            
            // An empty list returns null instead of asking for a random pick.
            return queue.Any() ? RandomValueGen.GetRandomFrom(queue) : null;
        }

        public AwaitingPayData Dequeue()
        {
            try
            {
                var keys = Cache.GetKeys(ModuleName)
                    .Select(key => long.Parse(key));
                if (keys != null && keys.Any())
                {
                    // The smallest tick key is the oldest entry.
                    var min = keys.Min().ToString();
                    // The data is read before the key is removed, because Peek needs the entry to
                    // still be in the cache.
                    var data = Peek();
                    Cache.RemoveValue(min, ModuleName);
                    return data;
                }

                return null;
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException during the lookup is reported as an empty queue.
                return null;
            }
        }

        public AwaitingPayData Dequeue(Guid orderId)
        {
            try
            {
                // This takes the first match in the order the cache returns entries, so if an
                // order id appears twice, only one of those entries is removed.
                var target = Cache.GetAll(ModuleName)
                    .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                    .Select(item => new {item.Key, Value = item.Value.JsonDeserialize<AwaitingPayData>()})
                    .FirstOrDefault(item => item.Value.IikoOrderId == orderId);

                if (target == null)
                    return null;

                Cache.RemoveValue(target.Key, ModuleName);
                return target.Value;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads without removing and returns null when no entry matches.
        /// </summary>
        public AwaitingPayData Find(Guid orderId)
        {
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => item.Value.JsonDeserialize<AwaitingPayData>())
                .FirstOrDefault(item => item.IikoOrderId == orderId);
        }

        /// <summary>
        /// Deserializes every non-blank entry, so the cost grows with queue size.
        /// </summary>
        public bool Contains(Guid orderId)
        {
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => item.Value.JsonDeserialize<AwaitingPayData>())
                .Any(item => item.IikoOrderId == orderId);
        }
    }
}
