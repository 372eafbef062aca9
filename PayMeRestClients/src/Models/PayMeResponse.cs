/*
 * Response envelope: protocol version, request id, and a Result or Error object.
 */
namespace PayMeRestClients.Models
{
    public class PayMeResponse
    {
        public string JsonRpc { get; set; }

        public string Id { get; set; }

        public PayMeResponseResult Result { get; set; }

        public PayMeError Error { get; set; }
    }
}
