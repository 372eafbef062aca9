/*
 * Lets RestSharp stamp each request it authenticates with an X-Auth header whose value comes from
 * the PayMe config.
 */
using System;
using LogManager;
using Ninject;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Serializers;
using ConfigManager;
using ConfigManager.Models;
using PayMeRestClients.Extensions;

namespace PayMeRestClients
{
    public class PayMeAuthenticator : IAuthenticator
    {
        private const string X_AUTH_HEADER_NAME = "X-Auth";

        private readonly ILogger Logger;

        public PayMeAuthenticator()
        {
            Logger = LogDIController.GetLogger(nameof(PayMeAuthenticator));
        }

        public void Authenticate(IRestClient client, IRestRequest request)
        {
            // Null arguments fail before any config lookup.
            if (client == null) throw new ArgumentNullException(nameof(client));
            if (request == null) throw new ArgumentNullException(nameof(request));

            // The config is resolved on each request rather than stored at construction.
            var dtoConfig = ConfigDIController.Kernel.Get<IPayMeConfig>();

            // If the header value cannot be produced, the error is logged and swallowed, so the
            // request is sent without an X-Auth header instead of failing here.
            try
            {
                request.AddHeader(X_AUTH_HEADER_NAME, dtoConfig.GetXAuthValue());
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
            }
        }
    }
}
