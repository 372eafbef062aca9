/*
 * Plugin settings from config.json; extended logging stays true when the enabled_extended_logging
 * key is absent.
 */
using Newtonsoft.Json;

namespace ConfigManager.Models
{
    public class PluginConfig : IPluginConfig
    {
        [JsonProperty("update_server")]
        public string UpdateServer { get; set; }

        [JsonProperty("enabled_extended_logging")]
        public bool IsEnabledExtendedLogging { get; set; } = true;
    }
}
