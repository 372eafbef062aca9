using ClickRestClients.Enums;

namespace ClickRestClients.Models
{
    /// <summary>
    /// Status of the payment for a merchant transaction; PaymentId is 0 until a payment exists.
    /// </summary>
    public class PaymentStatusResult
    {
        public PaymentStatus PaymentStatus { get; set; }

        public int PaymentId { get; set; }
    }
}
