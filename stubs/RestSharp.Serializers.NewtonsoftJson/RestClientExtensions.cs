// Stand-in for the RestSharp 106 era RestSharp.Serializers.NewtonsoftJson package (only a later
// one, for another RestSharp, is served here): JSON bodies written and read with Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using RestSharp.Serialization;

namespace RestSharp.Serializers.NewtonsoftJson
{
    public static class RestClientExtensions
    {
        public static IRestClient UseNewtonsoftJson(this IRestClient client)
        {
            return client.UseSerializer(() => new JsonNetSerializer());
        }
    }

    public class JsonNetSerializer : IRestSerializer
    {
        /// <summary>
        /// Newtonsoft's default settings are used here, while the package's serializer uses
        /// camel-case property names and leaves out null values.
        /// </summary>
        private readonly JsonSerializer _serializer = JsonSerializer.CreateDefault();

        public string[] SupportedContentTypes { get; } =
        {
            "application/json", "text/json", "text/x-json", "text/javascript", "*+json"
        };

        public DataFormat DataFormat => DataFormat.Json;

        public string ContentType { get; set; } = "application/json";

        public string Serialize(object obj)
        {
            using var writer = new StringWriter();
            _serializer.Serialize(writer, obj);
            return writer.ToString();
        }

        public string Serialize(Parameter bodyParameter) => Serialize(bodyParameter.Value);

        public T Deserialize<T>(IRestResponse response)
        {
            if (string.IsNullOrEmpty(response.Content)) return default;
            using var reader = new JsonTextReader(new StringReader(response.Content));
            return _serializer.Deserialize<T>(reader);
        }
    }
}
