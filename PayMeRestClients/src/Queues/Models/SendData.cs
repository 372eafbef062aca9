/*
 * An order to send, with phone and service; SendQueue stores it as indented JSON and matches
 * entries by OrderId.
 */
using System;
using Newtonsoft.Json;
using PayMeRestClients.Enums;

namespace PayMeRestClients.Queues.Models
{
    public class SendData
    {
        [JsonProperty("order_id")]
        public Guid OrderId { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("service")]
        public Service Service { get; set; }
    }
}
