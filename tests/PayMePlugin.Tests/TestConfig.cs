using System;
using System.IO;
using System.Threading;
using CacheManager;
using ConfigManager;
using ConfigManager.Modules.Helpers;
using Newtonsoft.Json.Linq;

namespace PayMePlugin.Tests
{
    /// <summary>Writes the tests' own config.json beside the assemblies and reloads it.</summary>
    internal static class TestConfig
    {
        public static string FilePath => Path.Combine(Path.GetDirectoryName(typeof(ConfigLoader).Assembly.Location), ConfigLoader.ConfigFileName);

        public static JObject Write(Action<JObject> change = null)
        {
            var json = new JObject
            {
                ["server"] = "http://127.0.0.1:18801",
                ["cash_register_id"] = "cash-register",
                ["cash_register_password"] = "secret",
                ["waiting_for_payment_in_minutes"] = 15,
                ["click_server"] = "http://127.0.0.1:18802/v2/merchant/",
                ["click_service_id"] = 101,
                ["click_merchant_id"] = 202,
                ["click_secret_key"] = "click-secret",
                ["click_merchant_user_id"] = 303,
                ["update_server"] = "http://127.0.0.1:18804",
                ["enabled_extended_logging"] = false,
                ["ixtano_token_organization"] = "menu-token",
                ["ixtano_url_organization"] = "http://127.0.0.1:18803/api/organizations",
                ["ixtano_token_menu"] = "menu-token",
                ["ixtano_url_menu"] = "http://127.0.0.1:18803/api/menu"
            };
            change?.Invoke(json);
            File.WriteAllText(FilePath, json.ToString());
            ConfigDIController.Reset();
            FirstCacheClean.Value.ToString();
            return json;
        }

        private static readonly Lazy<bool> FirstCacheClean = new Lazy<bool>(() => { SettleFileCache(); return true; });

        /// <summary>
        /// A file cache with no record of its last clean cleans itself in the background, and that
        /// pass can drop an entry being written; tests let it finish before they write.
        /// </summary>
        public static void SettleFileCache()
        {
            Ninject.ResolutionExtensions.Get<ICache>(CacheDIController.Kernel).GetKeys("settle");
            Thread.Sleep(300);
        }
    }
}
