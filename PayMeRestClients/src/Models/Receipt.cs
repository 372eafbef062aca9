/*
 * Receipt as read from JSON: id from _id, state mapped to ReceiptState, error, description,
 * amount, commission, account entries and merchant details.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using PayMeRestClients.Enums;

namespace PayMeRestClients.Models
{
    public class Receipt
    {
        [JsonProperty("_id")] public string Id { get; set; }

        [JsonProperty("state")] public ReceiptState State { get; set; }

        [JsonProperty("type")] public int Type { get; set; }

        [JsonProperty("external")] public bool External { get; set; }

        [JsonProperty("operation")] public int Operation { get; set; }

        [JsonProperty("error")] public PayMeError Error { get; set; }

        [JsonProperty("description")] public string Description { get; set; }

        /// <summary>
        /// An int holds only whole amounts, while Commission is decimal and can carry a fraction.
        /// </summary>
        [JsonProperty("amount")] public int Amount { get; set; }

        [JsonProperty("commission")] public decimal Commission { get; set; }

        /// <summary>
        /// Read-only once deserialized, so callers cannot add or remove account entries.
        /// </summary>
        [JsonProperty("account")] public ReadOnlyCollection<AccountParam> Account { get; set; }

        [JsonProperty("merchant")] public Merchant Merchant { get; set; }
    }
}
