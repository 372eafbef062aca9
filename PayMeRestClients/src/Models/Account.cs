/*
 * Order, loan and payment identifiers written as the account object inside request params.
 */
using Newtonsoft.Json;

namespace PayMeRestClients.Models
{
    public class Account
    {
        [JsonProperty("order_id")] public string OrderId { get; set; }

        [JsonProperty("loan_id")] public string LoanId { get; set; }

        [JsonProperty("paymentId")] public string PaymentId { get; set; }
    }
}
