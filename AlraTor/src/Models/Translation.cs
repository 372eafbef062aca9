/*
 * Russian and Uzbek text pair, bound to the JSON keys ru and uz.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraTor.Models
{
    internal class Translation
    {
        [JsonProperty("ru")]
        public string Ru { get; set; }

        [JsonProperty("uz")]
        public string Uz { get; set; }

    }
}
