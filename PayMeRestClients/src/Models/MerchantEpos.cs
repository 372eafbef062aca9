/*
 * Merchant and terminal identifiers read from a merchant's epos JSON object.
 */
using Newtonsoft.Json;

namespace PayMeRestClients.Models
{
    public class MerchantEpos
    {
        [JsonProperty("merchantId")] public string MerchantId { get; set; }

        [JsonProperty("terminalId")] public string TerminalId { get; set; }
    }
}
