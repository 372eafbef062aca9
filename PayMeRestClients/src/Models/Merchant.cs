/*
 * Merchant details nested in a receipt: id read from the _id key, name, organization, address,
 * type, and EPOS merchant and terminal ids.
 */
using Newtonsoft.Json;

namespace PayMeRestClients.Models
{
    public class Merchant
    {
        [JsonProperty("_id")] public string Id { get; set; }

        [JsonProperty("name")] public string Name { get; set; }

        [JsonProperty("organization")] public string Organization { get; set; }

        [JsonProperty("address")] public string Address { get; set; }

        [JsonProperty("epos")] public MerchantEpos Epos { get; set; }

        [JsonProperty("type")] public string Type { get; set; }
    }
}
