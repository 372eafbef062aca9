/*
 * Builds an HttpClient whose every request carries the given token as a Bearer Authorization
 * header. The handler uses manual client-certificate mode, so no certificate is picked
 * automatically.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace AlraTor
{
    public static class HttpClientExtension
    {
        public static HttpClient GetClient(string bearer)
        {
            var client = new HttpClient(new HttpClientHandler 
            { 
                ClientCertificateOptions = ClientCertificateOption.Manual
            });
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", bearer);
            return client;
        }
    }
}
