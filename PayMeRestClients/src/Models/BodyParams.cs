/*
 * Request params: receipt id, phone, whole-number amount and account; Amount is nullable so it can
 * stay unset.
 */
using Newtonsoft.Json;

namespace PayMeRestClients.Models
{
    public class BodyParams
    {
        [JsonProperty("id")] public string Id { get; set; }

        [JsonProperty("phone")] public string Phone { get; set; }

        [JsonProperty("amount")] public int? Amount { get; set; }

        [JsonProperty("account")] public Account Account { get; set; }
    }
}
