using Newtonsoft.Json;

namespace ConfigManager.Models
{
    /// <summary>
    /// PayMe keys carry no prefix, unlike the click_ and ixtano_ keys sharing the file.
    /// </summary>
    public class PayMeConfig : IPayMeConfig
    {
        [JsonProperty("server")]
        public string Server { get; set; }

        [JsonProperty("cash_register_id")]
        public string CashRegisterId { get; set; }

        [JsonProperty("cash_register_password")]
        public string CashRegisterPassword { get; set; }

        /// <summary>
        /// A missing key leaves this at 0 minutes.
        /// </summary>
        [JsonProperty("waiting_for_payment_in_minutes")]
        public int WaitingForPaymentInMinutes { get; set; }
    }
}
