/*
 * Implements the send queue on a shared cache. Each SendData lives in the SendQueue module as
 * indented JSON, under a key made of enqueue-time ticks, with the enqueue time plus three hours
 * passed to SetValue. Peek and the parameterless Dequeue use the numerically smallest key, so the
 * oldest entry comes out first; the Guid methods scan all entries for a matching OrderId. Reads
 * skip entries whose value is blank, and keys must parse as long. The instance holds no state of
 * its own, so every copy sees the same queue.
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
    public class SendQueue : ISendQueue
    {
        private const string ModuleName = "SendQueue";

        /// <summary>
        /// Resolved from the cache kernel on each access, so the loop in Enqueue resolves it once
        /// per iteration.
        /// </summary>
        private ICache Cache
        {
            get { return CacheDIController.Kernel.Get<ICache>(); }
        }

        public void Enqueue(SendData sendData)
        {
            // The key is the tick count of the current time, so ordering keys numerically gives
            // insertion order. A key already taken within the same tick moves on by one tick.
            var currentDate = DateTimeProvider.Now;
            var ticks = currentDate.Ticks;
            while (Cache.Contains(ticks.ToString(), ModuleName)) ticks++;
            var currentTicks = ticks.ToString();
            var jsonSendData = sendData.ToJson(Formatting.Indented);

            Cache.SetValue(currentTicks, jsonSendData, ModuleName, currentDate.AddHours(3));
        }

        public SendData Peek()
        {
            // With no non-blank entries, FirstOrDefault yields the default tuple, whose SendData
            // is null, so Peek returns null instead of throwing.
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => (
                    Key: long.Parse(item.Key),
                    SendData: item.Value.JsonDeserialize<SendData>()
                ))
                .OrderBy(item => item.Key)
                .FirstOrDefault()
                .SendData;
        }

        public SendData Dequeue()
        {
            try
            {
                // Removes the smallest key after Peek has read the entry it points to; an empty
                // module returns null.
                var ticks = Cache.GetKeys(ModuleName).Select(key => long.Parse(key));
                if (ticks == null || !ticks.Any())
                    return null;

                var minKey = ticks.Min().ToString();
                var sendData = Peek();

                Cache.RemoveValue(minKey, ModuleName);

                return sendData;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public SendData Dequeue(Guid orderId)
        {
            try
            {
                // Enqueue does not check for duplicates, so if one OrderId was queued twice, only
                // the first match in cache enumeration order is removed.
                var kv = Cache.GetAll(ModuleName)
                    .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                    .Select(item => new
                    {
                        item.Key,
                        SendData = item.Value.JsonDeserialize<SendData>()
                    })
                    .FirstOrDefault(item => item.SendData.OrderId == orderId);

                if (kv == null)
                    return null;

                Cache.RemoveValue(kv.Key, ModuleName);

                return kv.SendData;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public SendData Find(Guid orderId)
        {
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => item.Value.JsonDeserialize<SendData>())
                .FirstOrDefault(item => item.OrderId == orderId);
        }

        public bool Contains(Guid orderId)
        {
            return Cache.GetAll(ModuleName)
                .Where(item => !string.IsNullOrWhiteSpace(item.Value))
                .Select(item => item.Value.JsonDeserialize<SendData>())
                .Any(item => item.OrderId == orderId);
        }
    }
}
