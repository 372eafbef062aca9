/*
 * One entry of a receipt's account list: name, title, value and a main flag read from JSON.
 */
using Newtonsoft.Json;

namespace PayMeRestClients.Models
{
    public class AccountParam
    {
        [JsonProperty("name")] public string Name { get; set; }

        [JsonProperty("title")] public string Title { get; set; }

        [JsonProperty("value")] public string Value { get; set; }

        [JsonProperty("main")] public bool Main { get; set; }
    }
}
