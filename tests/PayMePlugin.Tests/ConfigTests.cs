/*
 * Checks the config kernel against the file that TestConfig.Write puts at TestConfig.FilePath
 * before each test. One test reads all four config interfaces. Others check that
 * IIxtanoConfig.Update saves its four keys and keeps the rest, that a broken file makes Update
 * throw IOException, and that a missing file makes resolving a config throw FileNotFoundException.
 * Tests that change the file call ConfigDIController.Reset so the kernel reads it again.
 */
using System.IO;
using ConfigManager;
using ConfigManager.Models;
using Newtonsoft.Json.Linq;
using Ninject;
using Xunit;

namespace PayMePlugin.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void Kernel_LoadsAllFourConfigsFromConfigJson()
        {
            TestConfig.Write();

            var payMe = ConfigDIController.Kernel.Get<IPayMeConfig>();
            var click = ConfigDIController.Kernel.Get<IClickConfig>();
            var plugin = ConfigDIController.Kernel.Get<IPluginConfig>();
            var ixtano = ConfigDIController.Kernel.Get<IIxtanoConfig>();

            Assert.Equal("http://127.0.0.1:18801", payMe.Server);
            Assert.Equal("cash-register", payMe.CashRegisterId);
            Assert.Equal(15, payMe.WaitingForPaymentInMinutes);
            Assert.Equal(101, click.ServiceId);
            Assert.Equal(303, click.MerchantUserId);
            Assert.Equal("click-secret", click.SecretKey);
            Assert.False(plugin.IsEnabledExtendedLogging);
            Assert.Equal("http://127.0.0.1:18803/api/menu", ixtano.MenuUrl);
            Assert.Equal("menu-token", ixtano.OrganizationToken);
        }

        [Fact]
        public void IxtanoUpdate_SavesTheFourKeysAndKeepsTheOthers()
        {
            TestConfig.Write();
            var ixtano = ConfigDIController.Kernel.Get<IIxtanoConfig>();

            // Only the four ixtano values are set. The server and click keys checked below must
            // survive the rewrite of the file.
            ixtano.Update(new IxtanoConfig
            {
                OrganizationToken = "new-token",
                OrganizationUrl = "http://127.0.0.1:1/org",
                MenuToken = "new-menu-token",
                MenuUrl = "http://127.0.0.1:1/menu"
            });

            var saved = JObject.Parse(File.ReadAllText(TestConfig.FilePath));
            Assert.Equal("new-token", (string)saved["ixtano_token_organization"]);
            Assert.Equal("http://127.0.0.1:1/menu", (string)saved["ixtano_url_menu"]);
            Assert.Equal("http://127.0.0.1:18801", (string)saved["server"]);
            Assert.Equal(101, (int)saved["click_service_id"]);

            // Reset drops the loaded configs, so the new MenuToken read next must come from the
            // saved file, not from memory.
            ConfigDIController.Reset();
            Assert.Equal("new-menu-token", ConfigDIController.Kernel.Get<IIxtanoConfig>().MenuToken);
        }

        [Fact]
        public void IxtanoUpdate_UnreadableFile_GivesIOException()
        {
            TestConfig.Write();
            var ixtano = ConfigDIController.Kernel.Get<IIxtanoConfig>();
            // The file is broken after the config was resolved, so only Update meets the bad JSON.
            // It is expected to surface as IOException, not as a JSON parse error.
            File.WriteAllText(TestConfig.FilePath, "{ not json");

            Assert.Throws<IOException>(() => ixtano.Update(new IxtanoConfig()));
        }

        [Fact]
        public void MissingFile_GivesFileNotFoundException()
        {
            TestConfig.Write();
            File.Delete(TestConfig.FilePath);
            // Reset makes the kernel load again, so it cannot hand out configs read before the
            // file was deleted.
            ConfigDIController.Reset();

            try
            {
                Assert.Throws<FileNotFoundException>(() => ConfigDIController.Kernel.Get<IPayMeConfig>());
                Assert.Throws<FileNotFoundException>(() => ConfigDIController.Kernel.Get<IClickConfig>());
            }
            finally
            {
                // Puts the file back even when an assert fails, so tests run after this one still
                // find a config.
                TestConfig.Write();
            }
        }
    }
}
