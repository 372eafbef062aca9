/*
 * Result fields: a receipt, a success flag and a receipt state.
 */
using PayMeRestClients.Enums;

namespace PayMeRestClients.Models
{
    public class PayMeResponseResult
    {
        public Receipt Receipt { get; set; }

        public bool Success { get; set; }

        public ReceiptState State { get; set; }
    }
}
