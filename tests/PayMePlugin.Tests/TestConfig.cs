using System;
using System.IO;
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
            return json;
        }
    }
}
