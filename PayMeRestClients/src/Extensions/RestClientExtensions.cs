/*
 * Wraps RestSharp's Execute<T> so every call is logged and failures surface as exceptions. The
 * finally block runs on success and on failure alike. It builds a JSON-formatted dump of the
 * method, the full URI, the request parameters and body, and the response status, content,
 * headers, error and URI. It then either throws or logs that dump at Info level. With a null
 * logger nothing is logged, but the same exceptions are still thrown.
 */
using System;
using System.Linq;
using System.Text;
using LogManager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PluginKernel.Extensions;
using RestSharp;

namespace PayMeRestClients.Extensions
{
    public static class RestClientExtensions
    {
        public static IRestResponse<T> Execute<T>(this IRestClient client, IRestRequest request,
            ILogger logger = null)
        {
            if (client == null) throw new ArgumentNullException(nameof(client));
            if (request == null) throw new ArgumentNullException(nameof(request));

            IRestResponse<T> response = null;
            try
            {
                // Assigning before returning lets the finally block inspect the response; a throw
                // from finally replaces this return.
                return response = client.Execute<T>(request);
            }
            catch (Exception ex)
            {
                // Records the caught exception so the finally block logs it and throws it as
                // ErrorException.
                response = new RestResponse<T>
                {
                    ErrorException = ex,
                    ErrorMessage = ex.Message
                };

                throw;
            }
            finally
            {
                // Body parameters are filtered out here because the body is logged separately from
                // request.Body.
                var httpInfo = new
                {
                    request.Resource,
                    Parameters = request.Parameters
                        ?.Where(i => i.Type != ParameterType.RequestBody)
                        .Select(parametr => String.Format("{0}: {1}", parametr.Name, parametr.Value)),
                    Body = request.Body?.Value
                };
                var restResponse = new
                {
                    StatusCode = response?.StatusCode,
                    Content = response?.Content?.JsonDeserialize<JObject>(),
                    Headers = response?.Headers
                        ?.Select(header => String.Format("{0}: {1}", header.Name, header.Value)),
                    ErrorMessage = response?.ErrorMessage,
                    ResponseUri = response?.ResponseUri
                };

                var info = new StringBuilder()
                    .AppendLine(String.Format("{0} {1}", request.Method, client.BuildUri(request))).AppendLine()
                    .AppendLine("Request: " + JsonConvert.SerializeObject(httpInfo, Formatting.Indented)).AppendLine()
                    .AppendLine("Response: " + JsonConvert.SerializeObject(restResponse, Formatting.Indented))
                    .AppendLine()
                    .ToString();

                if (response == null)
                {
                    logger?.Error("Response is null");
                    throw new NullReferenceException("Response is null");
                }

                // Covers both a caught exception and a transport error that RestSharp reported
                // inside a returned response.
                if (response.ErrorException != null)
                {
                    logger?.Error(response.ErrorException, info);
                    throw response.ErrorException;
                }
                
                logger?.Info(info);
            }
        }
    }
}
