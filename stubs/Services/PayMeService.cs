// Stand-in for PayMe's receipts API: JSON-RPC on POST {server}/api behind the X-Auth header
// "cash register id:password", with the receipts kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Services
{
    public class PayMeService : HttpStandIn
    {
        public const int StateCreated = 0, StatePaid = 4, StateCanceled = 50;

        private readonly string _xAuth;
        private readonly Dictionary<string, JObject> _receipts = new Dictionary<string, JObject>();

        public PayMeService(Uri server, string cashRegisterId, string cashRegisterPassword) : base("PayMe", server)
        {
            _xAuth = cashRegisterId + ":" + cashRegisterPassword;
        }

        protected override (int Status, string Body) Handle(HttpListenerRequest request, string body)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/') != "/api")
                return (404, Json(new { error = "not found" }));

            var call = Parse(body);
            var id = call["id"];
            if (request.Headers["X-Auth"] != _xAuth)
                return Error(id, -32504, "Insufficient privilege to perform this method.");

            var parameters = (JObject)call["params"] ?? new JObject();
            var method = (string)call["method"];
            if (method == "receipts.create")
            {
                var amount = (int?)parameters["amount"] ?? 0;
                if (amount <= 0) return Error(id, -31630, "Invalid amount.");
                var receipt = new JObject
                {
                    ["_id"] = Guid.NewGuid().ToString("N").Substring(0, 24),
                    ["state"] = StateCreated,
                    ["amount"] = amount,
                    ["account"] = new JArray(((JObject)parameters["account"] ?? new JObject()).Properties()
                        .Select(p => new JObject { ["name"] = p.Name, ["title"] = p.Name, ["value"] = p.Value })),
                };
                _receipts[(string)receipt["_id"]] = receipt;
                return Result(id, new JObject { ["receipt"] = receipt });
            }

            if (!_receipts.TryGetValue((string)parameters["id"] ?? string.Empty, out var found))
                return Error(id, -31602, "Receipt not found.");

            switch (method)
            {
                // This stub only reports success when a phone is given. The real receipts.send
                // also sends the receipt to that phone, which this stub never does.
                case "receipts.send":
                    return Result(id, new JObject { ["success"] = !string.IsNullOrWhiteSpace((string)parameters["phone"]) });
                case "receipts.check":
                    return Result(id, new JObject { ["state"] = found["state"] });
                case "receipts.get":
                    return Result(id, new JObject { ["receipt"] = found });
                case "receipts.cancel":
                    if ((int)found["state"] == StatePaid) return Error(id, -31603, "Receipt is paid.");
                    found["state"] = StateCanceled;
                    return Result(id, new JObject { ["receipt"] = found });
                // The stub ignores the card token and payer that the real receipts.pay takes and
                // simply marks a created receipt paid, while the real method charges the card.
                case "receipts.pay":
                    if ((int)found["state"] != StateCreated) return Error(id, -31630, "Receipt can't be paid.");
                    found["state"] = StatePaid;
                    return Result(id, new JObject { ["receipt"] = found });
                default:
                    return Error(id, -32601, "Method not found.");
            }
        }

        private static (int, string) Result(JToken id, JObject result) =>
            (200, new JObject { ["jsonrpc"] = "2.0", ["id"] = id, ["result"] = result }.ToString());

        private static (int, string) Error(JToken id, int code, string message) =>
            (200, new JObject { ["jsonrpc"] = "2.0", ["id"] = id, ["error"] = new JObject { ["code"] = code, ["message"] = message } }.ToString());
    }
}
