// Stand-in for Click's merchant API under {click_server} (invoices, payment status, fiscal
// data) behind the "Auth: user id:sha1(timestamp + secret key):timestamp" header, and for its
// pay link services/pay, which here makes the guest's payment. State is kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Services
{
    public class ClickService : HttpStandIn
    {
        public const int StatusPaid = 2;

        private readonly string _basePath;
        private readonly int _serviceId, _merchantId, _merchantUserId;
        private readonly string _secretKey;
        private readonly Dictionary<string, JObject> _payments = new Dictionary<string, JObject>();
        private int _lastId = 1000;

        public ClickService(Uri server, int serviceId, int merchantId, int merchantUserId, string secretKey) : base("Click", server)
        {
            _basePath = server.AbsolutePath.TrimEnd('/') + "/";
            _serviceId = serviceId;
            _merchantId = merchantId;
            _merchantUserId = merchantUserId;
            _secretKey = secretKey;
        }

        /// <summary>Invoices by merchant_trans_id, as invoice/create received them.</summary>
        public Dictionary<string, JObject> Invoices { get; } = new Dictionary<string, JObject>();

        /// <summary>The fiscal data that ofd_data/submit_items accepted.</summary>
        public List<JObject> FiscalSubmissions { get; } = new List<JObject>();

        protected override (int Status, string Body) Handle(HttpListenerRequest request, string body)
        {
            var path = request.Url.AbsolutePath;
            if (path.TrimEnd('/') == "/services/pay")
                return Pay(request.QueryString);
            if (!path.StartsWith(_basePath))
                return (404, Json(new { error_code = -404, error_note = "Not found" }));
            if (!Authorized(request.Headers["Auth"]))
                return (401, Json(new { error_code = -16, error_note = "Authentication failed" }));

            var parts = path.Substring(_basePath.Length).Split('/');
            var route = string.Join("/", parts.Take(2));
            if (request.HttpMethod == "POST" && route == "invoice/create")
                return CreateInvoice(Parse(body));
            if (request.HttpMethod == "GET" && route == "payment/status_by_mti" && parts.Length == 5)
                return StatusByMerchantTransId(parts[2], parts[3], parts[4]);
            if (request.HttpMethod == "GET" && route == "payment/status" && parts.Length == 4)
                return PaymentStatus(parts[2], parts[3]);
            if (request.HttpMethod == "POST" && string.Join("/", parts) == "payment/ofd_data/submit_items")
                return SubmitItems(Parse(body));
            return (404, Json(new { error_code = -404, error_note = "Not found" }));
        }

        private bool Authorized(string auth)
        {
            var parts = (auth ?? string.Empty).Split(':');
            if (parts.Length != 3 || parts[0] != _merchantUserId.ToString()) return false;
            using var sha1 = SHA1.Create();
            var digest = sha1.ComputeHash(Encoding.UTF8.GetBytes(parts[2] + _secretKey));
            return string.Concat(digest.Select(b => b.ToString("x2"))) == parts[1].ToLowerInvariant();
        }

        private (int, string) CreateInvoice(JObject invoice)
        {
            if ((int?)invoice["service_id"] != _serviceId)
                return (200, Json(new { error_code = -5, error_note = "Service not found" }));
            if (((decimal?)invoice["amount"] ?? 0) <= 0 || string.IsNullOrWhiteSpace((string)invoice["phone_number"]))
                return (200, Json(new { error_code = -8, error_note = "Error in request" }));
            var invoiceId = ++_lastId;
            invoice["invoice_id"] = invoiceId;
            Invoices[(string)invoice["merchant_trans_id"]] = invoice;
            return (200, Json(new { error_code = 0, error_note = "Success", invoice_id = invoiceId }));
        }

        /// <summary>
        /// The stub answers at once with JSON and stores a paid payment under transaction_param. A
        /// repeat call with the same transaction_param gives back the same payment_id. Click's real
        /// pay link instead opens a page where the customer enters payment details and pays.
        /// </summary>
        private (int, string) Pay(System.Collections.Specialized.NameValueCollection query)
        {
            var transId = query["transaction_param"];
            if (query["service_id"] != _serviceId.ToString() || query["merchant_id"] != _merchantId.ToString()
                || !decimal.TryParse(query["amount"], NumberStyles.Number, CultureInfo.InvariantCulture, out var amount)
                || amount <= 0 || string.IsNullOrWhiteSpace(transId))
                return (400, Json(new { error_code = -8, error_note = "Error in request" }));
            if (!_payments.ContainsKey(transId))
            {
                _payments[transId] = new JObject
                {
                    ["payment_id"] = ++_lastId,
                    ["merchant_trans_id"] = transId,
                    ["amount"] = amount,
                    ["date"] = DateTime.Now.ToString("yyyy-MM-dd"),
                    ["payment_status"] = StatusPaid
                };
            }
            return (200, Json(new { error_code = 0, error_note = "Success", payment_id = (int)_payments[transId]["payment_id"] }));
        }

        private (int, string) StatusByMerchantTransId(string serviceId, string transId, string date)
        {
            if (serviceId != _serviceId.ToString())
                return (200, Json(new { error_code = -5, error_note = "Service not found" }));
            if (!_payments.TryGetValue(transId, out var payment) || (string)payment["date"] != date)
                return (200, Json(new { error_code = -6, error_note = "Payment not found", merchant_trans_id = transId }));
            return (200, Json(new { error_code = 0, error_note = "Success", payment_id = (int)payment["payment_id"], merchant_trans_id = transId }));
        }

        private JObject FindPayment(string paymentId) =>
            _payments.Values.FirstOrDefault(p => (string)p["payment_id"] == paymentId);

        private (int, string) PaymentStatus(string serviceId, string paymentId)
        {
            var payment = FindPayment(paymentId);
            if (serviceId != _serviceId.ToString() || payment == null)
                return (200, Json(new { error_code = -6, error_note = "Payment not found" }));
            return (200, Json(new { error_code = 0, error_note = "Success", payment_id = (int)payment["payment_id"], payment_status = (int)payment["payment_status"] }));
        }

        private (int, string) SubmitItems(JObject fiscal)
        {
            if ((int?)fiscal["service_id"] != _serviceId || FindPayment((string)fiscal["payment_id"]) == null)
                return (200, Json(new { error_code = -6, error_note = "Payment not found" }));
            if (!(fiscal["items"] is JArray items) || items.Count == 0 || items.Any(i => string.IsNullOrEmpty((string)i["SPIC"])))
                return (200, Json(new { error_code = -8, error_note = "Error in request" }));
            FiscalSubmissions.Add(fiscal);
            return (200, Json(new { error_code = 0, error_note = "Success" }));
        }
    }
}
