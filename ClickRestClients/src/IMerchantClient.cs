using ClickRestClients.Models;

namespace ClickRestClients
{
    /// <summary>
    /// Invoice, payment and fiscal operations against Click's merchant API.
    /// </summary>
    public interface IMerchantClient
    {
        /// <summary>
        /// Sends an invoice for the amount to the phone; the merchant transaction id is the
        /// reference the payment is looked up by.
        /// </summary>
        bool CreateInvoice(string phone, decimal amount, string merchantTransId);

        PaymentStatusResult GetPaymentStatus(string merchantTransId);

        bool PaymentFiscalization(FiscalRequest fiscalRequest);

        /// <summary>
        /// Link a guest opens to pay the amount for the merchant transaction id.
        /// </summary>
        string GetPayLink(decimal amount, string merchantTransId);
    }
}
