/*
 * Builds the shared setup for PayMe REST clients: each derived instance, on construction, pulls
 * its logger, both configs and a REST client from dependency-injection kernels, then points that
 * client at the configured server with X-Auth header authentication and Newtonsoft JSON
 * serialization.
 */
using System;
using ConfigManager;
using ConfigManager.Models;
using LogManager;
using Ninject;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using PayMeRestClients.Extensions;

namespace PayMeRestClients
{
    public abstract class BasePayMeClient
    {
        private const string CLIENT_NAME = "PayMeClient";
        public ILogger Logger { get; set; }
        public IPayMeConfig PayMeConfig { get; set; }
        public IPluginConfig PluginConfig { get; set; }
        public IRestClient RestClient { get; set; }

        protected BasePayMeClient()
        {
            Logger = LogDIController.GetLogger(CLIENT_NAME);
            PayMeConfig = ConfigDIController.Kernel.Get<IPayMeConfig>();
            PluginConfig = ConfigDIController.Kernel.Get<IPluginConfig>();
            RestClient = NinjectKernel.PluginDIController.Kernel.Get<IRestClient>();
            // The Uri constructor throws if the configured server is null or not an absolute
            // address, so no derived client can be built without a valid server setting.
            RestClient.BaseUrl = new Uri(PayMeConfig.Server);
            RestClient.Authenticator = new PayMeAuthenticator();
            RestClient.UseNewtonsoftJson();
        }
    }
}
