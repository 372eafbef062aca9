// Stand-in plumbing for the outside HTTP services the plug-in talks to: a loopback HttpListener
// that logs each request and hands it to the service's own handler.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Services
{
    public abstract class HttpStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        protected HttpStandIn(string name, Uri address)
        {
            Name = name;
            _listener.Prefixes.Add($"http://127.0.0.1:{address.Port}/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = name };
            _thread.Start();
        }

        public string Name { get; }

        protected abstract (int Status, string Body) Handle(HttpListenerRequest request, string body);

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Respond(context));
            }
        }

        private void Respond(HttpListenerContext context)
        {
            var request = context.Request;
            (int Status, string Body) answer;
            try
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                lock (this) answer = Handle(request, body);
            }
            catch (Exception e)
            {
                answer = (500, Json(new { error = e.Message }));
            }

            Console.WriteLine($"[{Name}] {request.HttpMethod} {request.Url.PathAndQuery} -> {answer.Status}");
            var bytes = Encoding.UTF8.GetBytes(answer.Body);
            context.Response.StatusCode = answer.Status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        protected static string Json(object value) => JsonConvert.SerializeObject(value);

        protected static JObject Parse(string body) => string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
