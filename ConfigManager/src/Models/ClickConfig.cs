/*
 * Click payment settings read from the shared config.json, each property bound to a
 * click_-prefixed key; keys absent from the file leave ints at 0 and strings null.
 */
using Newtonsoft.Json;

namespace ConfigManager.Models
{
    public class ClickConfig : IClickConfig
    {
        [JsonProperty("click_server")]
        public string Server { get; set; }

        [JsonProperty("click_service_id")]
        public int ServiceId { get; set; }

        [JsonProperty("click_merchant_id")]
        public int MerchantId { get; set; }

        [JsonProperty("click_secret_key")]
        public string SecretKey { get; set; }

        [JsonProperty("click_merchant_user_id")]
        public int MerchantUserId { get; set; }
    }
}
