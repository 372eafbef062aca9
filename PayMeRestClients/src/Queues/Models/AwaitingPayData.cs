/*
 * Record of an order awaiting payment under snake_case JSON keys: IikoOrderId, receipt id, phone,
 * creation and await times, payment service and merchant transaction Guid. Service is written as
 * its integer value by default.
 */
using System;
using Newtonsoft.Json;
using PayMeRestClients.Enums;

namespace PayMeRestClients.Queues.Models
{
    public class AwaitingPayData
    {
        [JsonProperty("iiko_order_id")]
        public Guid IikoOrderId { get; set; }

        [JsonProperty("receipt_id")]
        public string ReceiptId { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("create_date")]
        public DateTime CreateDate { get; set; }

        [JsonProperty("await_date")]
        public DateTime AwaitDate { get; set; }

        [JsonProperty("service")]
        public Service Service { get; set; }

        [JsonProperty("merchant_trans_id ")]
        public Guid MerchantTransId { get; set; }
    }
}
