/*
 * Ixtano connector settings deserialized from config.json, with Update pushing new values both
 * into this instance and back to the file.
 */
using ConfigManager.Modules.Helpers;
using Newtonsoft.Json;

namespace ConfigManager.Models
{
    /// <summary>
    /// Field names map to ixtano_ keys in the shared config file.
    /// </summary>
    public class IxtanoConfig : IIxtanoConfig
    {
        [JsonProperty("ixtano_token_organization")]
        public string OrganizationToken { get; set; }

        [JsonProperty("ixtano_url_organization")]
        public string OrganizationUrl { get; set; }

        [JsonProperty("ixtano_token_menu")]
        public string MenuToken { get; set; }

        [JsonProperty("ixtano_url_menu")]
        public string MenuUrl { get; set; }

        /// <summary>
        /// Copies the four values into this object before saving, so if config.json is missing the
        /// in-memory values still change but nothing is written, and if saving throws, this object
        /// already holds the new values.
        /// </summary>
        public void Update(IIxtanoConfig config)
        {
            OrganizationToken = config.OrganizationToken;
            OrganizationUrl = config.OrganizationUrl;
            MenuToken = config.MenuToken;
            MenuUrl = config.MenuUrl;
            ConfigLoader.SaveIxtanoConfig(config);
        }
    }
}
