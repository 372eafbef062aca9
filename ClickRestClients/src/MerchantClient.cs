/*
 * Talks to Click's merchant API through RestSharp. The constructor takes a client from the
 * plug-in's Ninject kernel and sets its base URL, the Click signing authenticator and Newtonsoft
 * JSON on it. Each API operation builds a request and passes it through Execute, which logs the
 * exchange and throws on a transport or HTTP failure. CreateInvoice, GetPaymentStatus and
 * PaymentFiscalization catch those exceptions, log them, and return false or the Error status
 * instead. A status lookup takes two calls: the first finds the payment id by merchant transaction
 * id, and the second reads that payment's state.
 */
using System;
using System.Globalization;
using System.Linq;
using ClickRestClients.Enums;
using ClickRestClients.Models;
using LogManager;
using Ninject;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;

namespace ClickRestClients
{
    /// <summary>
    /// Click merchant API client. Failures are logged and turned into false or the Error status
    /// instead of being thrown.
    /// </summary>
    public class MerchantClient : IMerchantClient
    {
        private const string CLIENT_NAME = "ClickClient";
        private const string URI_PATH_INVOICE_CREATE = "invoice/create";
        /// <summary>
        /// The placeholders are {0} service id, {1} merchant transaction id and {2} the date in
        /// ClickDateFormat.
        /// </summary>
        private const string URI_PATH_STATUS_BY_MTI = "payment/status_by_mti/{0}/{1}/{2}";
        private const string URI_PATH_PAYMENT_STATUS = "payment/status/{0}/{1}";
        private const string URI_PATH_SUBMIT_ITEMS = "payment/ofd_data/submit_items";
        private const string URI_PATH_PAY = "services/pay";
        private const string ClickDateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Kept for GetPayLink, which uses only the scheme and authority of this address and drops
        /// its path.
        /// </summary>
        private readonly Uri _server;
        private readonly int _merchantId;
        private readonly int _serviceId;

        public ILogger Logger { get; set; }
        public IRestClient RestClient { get; set; }

        public MerchantClient(Uri server, int merchantId, int merchantUserId, string secretKey, int serviceId)
        {
            _server = server ?? throw new ArgumentNullException(nameof(server));
            _merchantId = merchantId;
            _serviceId = serviceId;

            Logger = LogDIController.GetLogger(CLIENT_NAME);
            // If RestClient is assigned later, the new client lacks the base URL, authenticator
            // and JSON setup done here.
            RestClient = NinjectKernel.PluginDIController.Kernel.Get<IRestClient>();
            // Request paths are relative to the configured server, e.g. ".../v2/merchant/".
            RestClient.BaseUrl = server;
            RestClient.Authenticator = new ClickAuthenticator(merchantUserId, secretKey);
            RestClient.UseNewtonsoftJson();
        }

        public bool CreateInvoice(string phone, decimal amount, string merchantTransId)
        {
            try
            {
                var request = new RestRequest(URI_PATH_INVOICE_CREATE, Method.POST);
                request.AddJsonBody(new
                {
                    service_id = _serviceId,
                    amount,
                    phone_number = phone,
                    merchant_trans_id = merchantTransId
                });

                // Only error code 0 counts as success; any other code, positive or negative, gives
                // false.
                return Execute(request).ErrorCode == 0;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return false;
            }
        }

        public PaymentStatusResult GetPaymentStatus(string merchantTransId)
        {
            try
            {
                // The payment is looked up by the merchant transaction id for today's date.
                var byTransId = Execute(new RestRequest(string.Format(URI_PATH_STATUS_BY_MTI, _serviceId, merchantTransId,
                    DateTime.Now.ToString(ClickDateFormat)), Method.GET));

                // A negative code here means no payment has been made yet.
                if (byTransId.ErrorCode < 0 || byTransId.PaymentId == null)
                    return new PaymentStatusResult { PaymentStatus = PaymentStatus.Waiting };

                // Reached only with a non-negative code and a payment id. A null payment_status
                // compares false with both 0 and 2, so it maps to Waiting; 1 also gives Waiting,
                // and -3 gives Error.
                var payment = Execute(new RestRequest(string.Format(URI_PATH_PAYMENT_STATUS, _serviceId, byTransId.PaymentId), Method.GET));

                // payment_status: below 0 failed, 0 created, 1 processing, 2 paid.
                var status = payment.ErrorCode < 0 || payment.PaymentStatus < 0 ? PaymentStatus.Error
                    : payment.PaymentStatus == (int)PaymentStatus.Confirmed ? PaymentStatus.Confirmed
                    : PaymentStatus.Waiting;

                // PaymentId is filled only on this path; the Waiting and Error results leave it at
                // 0.
                return new PaymentStatusResult { PaymentStatus = status, PaymentId = byTransId.PaymentId.Value };
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                // Any exception, including the HTTP failures Execute throws, gives Error with no
                // PaymentId.
                return new PaymentStatusResult { PaymentStatus = PaymentStatus.Error };
            }
        }

        public bool PaymentFiscalization(FiscalRequest fiscalRequest)
        {
            try
            {
                // The throw is inside try, so a null request is logged and returns false rather
                // than reaching the caller.
                if (fiscalRequest == null) throw new ArgumentNullException(nameof(fiscalRequest));

                // received_ecash is Cash times 100, cast to long, which truncates: 15000.505 sums
                // becomes 1500050 tiyin.
                var request = new RestRequest(URI_PATH_SUBMIT_ITEMS, Method.POST);
                // The order is paid through Click, so the whole sum is electronic money, in tiyin
                // like the item prices.
                request.AddJsonBody(new
                {
                    service_id = _serviceId,
                    payment_id = fiscalRequest.PaymentId,
                    items = fiscalRequest.Items,
                    received_cash = 0,
                    received_card = 0,
                    received_ecash = (long)(fiscalRequest.Cash * 100)
                });

                return Execute(request).ErrorCode == 0;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return false;
            }
        }

        public string GetPayLink(decimal amount, string merchantTransId)
        {
            // Built on the configured server's address, like the PayMe pay link.
            return _server.Scheme + "://" + _server.Authority + "/" + URI_PATH_PAY
                + "?service_id=" + _serviceId
                + "&merchant_id=" + _merchantId
                + "&amount=" + amount.ToString("0.00", CultureInfo.InvariantCulture)
                + "&transaction_param=" + Uri.EscapeDataString(merchantTransId ?? string.Empty);
        }

        /// <summary>
        /// Runs the request and logs it; a transport failure or an HTTP error status is thrown.
        /// </summary>
        private ClickResponse Execute(IRestRequest request)
        {
            var response = RestClient.Execute<ClickResponse>(request);
            // Only the value of the body parameter is logged, serialized as JSON; a GET without a
            // body logs null.
            var body = request.Parameters.FirstOrDefault(p => p.Type == ParameterType.RequestBody)?.Value;

            // Logging comes before the checks, so failed calls are recorded too.
            Logger.Info($"{request.Method} {RestClient.BuildUri(request)}\nRequest: {Newtonsoft.Json.JsonConvert.SerializeObject(body)}\nResponse: {(int)response.StatusCode} {response.Content}");

            if (response.ErrorException != null)
                throw response.ErrorException;
            // A 2xx answer without a deserialized body also counts as a failure.
            if (!response.IsSuccessful || response.Data == null)
                throw new InvalidOperationException($"Click answered {(int)response.StatusCode}: {response.Content}");

            return response.Data;
        }
    }
}
