/*
 * Error message, numeric code and data, bound by property names.
 */
namespace PayMeRestClients.Models
{
    public class PayMeError
    {
        public string Message { get; set; }

        public int Code { get; set; }

        public string Data { get; set; }
    }
}
