/*
 * Exercises the menu client against local HTTP services on port 18803. These serve organizations
 * and a menu held as a JSON document the tests can edit. Products are found by Guid or Guid string
 * in plain product lists, in crust lists and inside groups. Unknown or malformed ids give null.
 * The client keeps fetched data cached, so menu edits appear only after UpdateCache. A bad token
 * or URL makes CheckConfig false and makes fetches fail. The constructor starts the services,
 * writes the default config and resets the cache, so no test sees another's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraTor;
using AlraTor.Models;
using AlraTor.Ninject.Modules;
using CacheManager;
using ConfigManager.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PayMePlugin.Tests
{
    public class MenuClientTests
    {
        private readonly Services.StandIns _services;

        public MenuClientTests()
        {
            _services = TestServices.Start();
            TestConfig.Write();
            CacheDIController.Reset();
        }

        /// <summary>
        /// One token serves both the organization and menu calls. Tests pass a wrong token or URL
        /// to make a call fail.
        /// </summary>
        private static IxtanoConfig Settings(string token = "menu-token", string organizationUrl = "http://127.0.0.1:18803/api/organizations") =>
            new IxtanoConfig
            {
                OrganizationToken = token,
                OrganizationUrl = organizationUrl,
                MenuToken = token,
                MenuUrl = "http://127.0.0.1:18803/api/menu"
            };

        [Fact]
        public void GetOrganization_FindsTheBranchByItsFrontId()
        {
            var client = GetIxtanoClient.Client();

            var organization = client.GetOrganization(TestServices.HostTerminalId);

            Assert.Equal("Chilanzar branch", organization.Name);
            Assert.Equal("301234567", organization.Inn);
            // The string overload parses the id and finds the same organization.
            Assert.Equal(TestServices.HostTerminalId, client.GetOrganization(TestServices.HostTerminalId.ToString()).Id);
            Assert.Null(client.GetOrganization(Guid.NewGuid()));
        }

        [Fact]
        public void GetProduct_ReadsPlainCrustAndGroupProducts()
        {
            var client = GetIxtanoClient.Client();

            var cola = client.GetProduct(TestServices.Cola);
            Assert.Equal("02202001001000000", cola.Ikpu);
            Assert.Equal("4780000000035", cola.PackageCode);
            Assert.Equal("2", cola.Units);

            var thin = client.GetProduct(TestServices.MargheritaThin.ToString());
            Assert.Equal("Margherita thin crust", thin.Name);
            Assert.Equal("4780000000028", thin.PackageCode);
            Assert.Equal("10202001001000000", thin.Ikpu);
            Assert.Equal("1", thin.Units);

            Assert.Equal("Cheesecake", client.GetProduct(TestServices.Cheesecake).Name);
            // A product with no class code gives an empty Ikpu, not null. A missing id, a non-Guid
            // string and null all give null.
            Assert.Equal(string.Empty, client.GetProduct(TestServices.Napkins).Ikpu);
            Assert.Null(client.GetProduct(Guid.NewGuid()));
            Assert.Null(client.GetProduct("not a guid"));
            Assert.Null(client.GetProduct(null));
        }

        [Fact]
        public void Crusts_CarryTheirOwnClassCodes()
        {
            // Edits the served menu before the client fetches it. The thin crust gets its own
            // class code, and the base margherita loses its own.
            var margherita = _services.Menu.Data.SelectToken("$.menus[0].products[0]");
            margherita["crusts"]["products"][0]["classCode"] = "10202001002000000";
            ((JObject)margherita).Remove("classCode");
            var slice = Guid.NewGuid();
            var cheesecake = _services.Menu.Data.SelectToken("$.menus[0].groups[0].products[0]");
            // Gives the grouped cheesecake a crust list, so a crust nested inside a group must be
            // found too.
            cheesecake["crusts"] = new JObject { ["products"] = new JArray(new JObject { ["id"] = slice.ToString(), ["name"] = "Cheesecake slice", ["classCode"] = "10905001002000000" }), ["groups"] = new JArray() };

            var client = GetIxtanoClient.Client();

            Assert.Equal("10202001002000000", client.GetProduct(TestServices.MargheritaThin).Ikpu);
            // With no classCode of its own, the base product's Ikpu is empty. Each crust keeps its
            // own code.
            Assert.Equal(string.Empty, client.GetProduct(TestServices.Margherita).Ikpu);
            Assert.Equal("10905001002000000", client.GetProduct(slice).Ikpu);
        }

        [Fact]
        public void GetProductsAndRandomProduct_ComeFromTheMenu()
        {
            var client = GetIxtanoClient.Client();
            // GetProducts is reached through reflection. Its argument list mixes a Guid and a Guid
            // string.
            var getProducts = client.GetType().GetMethod("GetProducts");

            var products = (List<ProductDto>)getProducts.Invoke(client, new object[] { new List<object> { TestServices.Cola, TestServices.Cheesecake.ToString() } });

            Assert.Equal(new[] { "Cheesecake", "Cola 0.5" }, products.Select(p => p.Name).OrderBy(n => n));
            // GetRandomProduct may return any of the five menu products, so only membership is
            // checked.
            Assert.Contains(client.GetRandomProduct().Id, new[] { TestServices.Margherita, TestServices.MargheritaThin, TestServices.Cola, TestServices.Napkins, TestServices.Cheesecake });
        }

        [Fact]
        public void CheckConfig_IsTrueOnlyForAWorkingTokenAndUrl()
        {
            Assert.True(GetIxtanoClient.Client(Settings()).CheckConfig());
            Assert.False(GetIxtanoClient.Client(Settings(token: "wrong")).CheckConfig());
            Assert.False(GetIxtanoClient.Client(Settings(organizationUrl: "http://127.0.0.1:18803/api/missing")).CheckConfig());
        }

        [Fact]
        public void UpdateCache_RefetchesChangedData()
        {
            var client = GetIxtanoClient.Client();
            // This first call fills the cache. The edit to the served JSON stays unseen until
            // UpdateCache refetches it.
            Assert.Equal("Cola 0.5", client.GetProduct(TestServices.Cola).Name);

            var cola = _services.Menu.Data.SelectTokens("$.menus[*].products[*]").First(p => (string)p["name"] == "Cola 0.5");
            cola["name"] = "Cola 1.0";
            Assert.Equal("Cola 0.5", client.GetProduct(TestServices.Cola).Name);

            Assert.True(client.UpdateCache());
            Assert.Equal("Cola 1.0", client.GetProduct(TestServices.Cola).Name);
        }

        [Fact]
        public void FailedFetch_EndsInArgumentNullException()
        {
            var client = GetIxtanoClient.Client(Settings(token: "wrong"));

            // With a wrong token, GetOrganization throws ArgumentNullException, GetRandomProduct
            // returns null and UpdateCache returns false.
            Assert.Throws<ArgumentNullException>(() => client.GetOrganization(TestServices.HostTerminalId));
            Assert.Null(client.GetRandomProduct());
            Assert.False(client.UpdateCache());
        }
    }
}
