using Newtonsoft.Json;

namespace ClickRestClients.Models
{
    /// <summary>
    /// Answer of the merchant API; which fields are filled depends on the method. A negative
    /// error code means the request was refused or found nothing.
    /// </summary>
    internal class ClickResponse
    {
        [JsonProperty("error_code")] public int ErrorCode { get; set; }

        [JsonProperty("error_note")] public string ErrorNote { get; set; }

        [JsonProperty("invoice_id")] public long? InvoiceId { get; set; }

        [JsonProperty("payment_id")] public int? PaymentId { get; set; }

        [JsonProperty("payment_status")] public int? PaymentStatus { get; set; }

        [JsonProperty("merchant_trans_id")] public string MerchantTransId { get; set; }
    }
}
