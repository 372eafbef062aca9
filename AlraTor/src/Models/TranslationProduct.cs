/*
 * Title as a ru/uz pair and an untyped description, read from a product's or menu's translations.
 */
using Newtonsoft.Json;

namespace AlraTor.Models
{
    internal class TranslationProduct
    {
        [JsonProperty("title")]
        public Translation Title { get; set; }

        [JsonProperty("desc")]
        public object Desc { get; set; }
    }
}
