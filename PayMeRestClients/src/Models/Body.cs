/*
 * Request envelope of id, method name and params; BodyBuilder fills and stamps it.
 */
using Newtonsoft.Json;

namespace PayMeRestClients.Models
{
    public class Body
    {
        [JsonProperty("id")] public string Id { get; set; }

        [JsonProperty("method")] public string Method { get; set; }

        [JsonProperty("params")] public BodyParams Params { get; set; }
    }
}
