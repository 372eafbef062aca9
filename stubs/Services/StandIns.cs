// Starts the three service stand-ins (PayMe, Click, menu service) on the loopback ports that a
// config.json names; the console program runs them until Enter is pressed.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Services
{
    public sealed class StandIns : IDisposable
    {
        public StandIns(string configPath)
        {
            var config = JObject.Parse(File.ReadAllText(configPath));
            PayMe = new PayMeService(new Uri((string)config["server"]), (string)config["cash_register_id"], (string)config["cash_register_password"]);
            Click = new ClickService(new Uri((string)config["click_server"]), (int)config["click_service_id"],
                (int)config["click_merchant_id"], (int)config["click_merchant_user_id"], (string)config["click_secret_key"]);
            Menu = new MenuService(new Uri((string)config["ixtano_url_organization"]), new Uri((string)config["ixtano_url_menu"]),
                (string)config["ixtano_token_organization"]);
        }

        public PayMeService PayMe { get; }

        public ClickService Click { get; }

        public MenuService Menu { get; }

        public void Dispose()
        {
            PayMe.Dispose();
            Click.Dispose();
            Menu.Dispose();
        }

        public static void Main(string[] args)
        {
            var configPath = args.Length > 0 ? args[0] : "config.json";
            using (new StandIns(configPath))
            {
                Console.WriteLine($"PayMe, Click and menu service stand-ins are running on the ports of {configPath}. Press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
