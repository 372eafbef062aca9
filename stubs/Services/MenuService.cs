// Stand-in for the menu service that AlraTor reads: the organization list and the menu list,
// each behind a Bearer token, served from menu-data.json (or data handed in) held in memory.
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Services
{
    public class MenuService : HttpStandIn
    {
        private readonly string _organizationsPath, _menuPath, _token;

        public MenuService(Uri organizationsUrl, Uri menuUrl, string token, JObject data = null) : base("Menu", organizationsUrl)
        {
            _organizationsPath = organizationsUrl.AbsolutePath;
            _menuPath = menuUrl.AbsolutePath;
            _token = token;
            Data = data ?? JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "menu-data.json")));
        }

        /// <summary>{ "organizations": [...], "menus": [...] }; changes show in the next answer.</summary>
        public JObject Data { get; set; }

        protected override (int Status, string Body) Handle(HttpListenerRequest request, string body)
        {
            if (request.Headers["Authorization"] != "Bearer " + _token)
                return (401, Json(new { success = false, status = 401, message = "Unauthorized" }));
            if (request.HttpMethod == "GET" && request.Url.AbsolutePath == _organizationsPath)
                return (200, new JObject { ["success"] = true, ["status"] = 200, ["data"] = Data["organizations"] }.ToString());
            if (request.HttpMethod == "GET" && request.Url.AbsolutePath == _menuPath)
                return (200, Data["menus"].ToString());
            return (404, Json(new { success = false, status = 404, message = "Not found" }));
        }
    }
}
