/*
 * Reads and partly rewrites config.json beside the executing assembly. Every typed loader
 * deserializes the whole file into its own model through GetConfig, so one flat JSON object holds
 * the keys of all four models and each picks out only the keys it maps. SaveIxtanoConfig loads the
 * same file as a dynamic object, overwrites just the four ixtano_ keys and writes it back.
 */
using System;
using System.IO;
using System.Reflection;
using ConfigManager.Models;
using Newtonsoft.Json;

namespace ConfigManager.Modules.Helpers
{
    public static class ConfigLoader
    {
        public const string ConfigFileName = "config.json";
        /// <summary>
        /// Resolved once at class initialization from the assembly's location, not the working
        /// directory.
        /// </summary>
        private static readonly string configPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ConfigFileName);

        public static void SaveIxtanoConfig(IIxtanoConfig config)
        {
            try
            {
                // When the file is absent the method returns without creating it or raising an
                // error.
                if (File.Exists(configPath))
                {
                    // Deserializing to dynamic keeps every key, so the rewrite preserves the
                    // click, PayMe and plugin settings.
                    var allSettings = JsonConvert.DeserializeObject<dynamic>(File.ReadAllText(configPath));
                    allSettings.ixtano_token_organization = config.OrganizationToken;
                    allSettings.ixtano_url_organization = config.OrganizationUrl;
                    allSettings.ixtano_token_menu = config.MenuToken;
                    allSettings.ixtano_url_menu = config.MenuUrl;
                    File.WriteAllText(configPath, JsonConvert.SerializeObject(allSettings, Formatting.Indented));
                }
            }
            catch (Exception e)
            {
                // Any read, parse or write failure becomes an IOException carrying only the
                // original message, without the original exception attached.
                throw new IOException($"При сохранении настроек для сервиса Galritor произошел сбой: {e.Message}");
            }
        }

        private static T GetConfig<T>()
        {
            if (File.Exists(configPath))
            {
                // Json.NET skips keys the target type does not map.
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(configPath));
            }

            throw new FileNotFoundException($"File {configPath} not exists");
        }

        public static IPluginConfig PluginConfigLoad()
        {
            try
            {
                return GetConfig<PluginConfig>();
            }
            catch (FileNotFoundException)
            {
                throw;
            }
        }

        public static IPayMeConfig PayMeConfigLoad()
        {
            try
            {
                return GetConfig<PayMeConfig>();
            }
            catch (FileNotFoundException)
            {
                throw;
            }
        }

        public static IClickConfig ClickConfigLoad()
        {
            try
            {
                return GetConfig<ClickConfig>();
            }
            catch (FileNotFoundException)
            {
                // Unlike the other loaders, which rethrow the original, this throws a new
                // exception with the same message.
                throw new FileNotFoundException($"File {configPath} not exists");
            }
        }

        public static IIxtanoConfig IxtanoConfigLoad()
        {
            try
            {
                return GetConfig<IxtanoConfig>();
            }
            catch (FileNotFoundException)
            {
                throw;
            }
        }
    }
}
