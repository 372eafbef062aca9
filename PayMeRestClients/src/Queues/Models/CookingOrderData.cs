/*
 * One order id, written under order_id, held by the cooking queue.
 */
using System;
using Newtonsoft.Json;

namespace PayMeRestClients.Queues.Models
{
    public class CookingOrderData
    {
        [JsonProperty("order_id")]
        public Guid OrderId { get; set; }
    }
}
