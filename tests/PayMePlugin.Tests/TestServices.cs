using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using Services;

namespace PayMePlugin.Tests
{
    /// <summary>The service stand-ins, started once on the ports of the tests' config.</summary>
    internal static class TestServices
    {
        private static readonly Lazy<StandIns> Running = new Lazy<StandIns>(() =>
        {
            TestConfig.Write();
            return new StandIns(TestConfig.FilePath);
        });

        public static readonly Guid HostTerminalId = Guid.Parse("7b9c1e52-0d7a-4f3e-9d61-2a5c8e4f0a11");
        public static readonly Guid Margherita = Guid.Parse("a1f5c2d4-0b1e-4f6a-9c3d-1e2f3a4b5c01");
        public static readonly Guid MargheritaThin = Guid.Parse("a1f5c2d4-0b1e-4f6a-9c3d-1e2f3a4b5c02");
        public static readonly Guid Cola = Guid.Parse("a1f5c2d4-0b1e-4f6a-9c3d-1e2f3a4b5c03");
        public static readonly Guid Napkins = Guid.Parse("a1f5c2d4-0b1e-4f6a-9c3d-1e2f3a4b5c04");
        public static readonly Guid Cheesecake = Guid.Parse("a1f5c2d4-0b1e-4f6a-9c3d-1e2f3a4b5c05");

        /// <summary>The guest pays a PayMe receipt at the PayMe stand-in.</summary>
        public static string PayMeReceipt(string receiptId)
        {
            using var web = new WebClient();
            web.Headers["X-Auth"] = "cash-register:secret";
            return web.UploadString("http://127.0.0.1:18801/api", new JObject
            {
                ["id"] = 1,
                ["method"] = "receipts.pay",
                ["params"] = new JObject { ["id"] = receiptId }
            }.ToString());
        }

        /// <summary>The guest opens a Click pay link.</summary>
        public static string OpenPayLink(string link)
        {
            using var web = new WebClient();
            return web.DownloadString(link);
        }

        /// <summary>The running stand-ins, with the menu data as the data file has it.</summary>
        public static StandIns Start()
        {
            var services = Running.Value;
            services.Menu.Data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "menu-data.json")));
            return services;
        }
    }
}
