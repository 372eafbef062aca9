/*
 * Receipt operations: create one for an order and amount, fetch it, send an SMS invoice to a
 * phone, cancel it, and check its state.
 */
using PayMeRestClients.Enums;
using PayMeRestClients.Models;

namespace PayMeRestClients
{
    public interface IReceiptClient
    {
        Receipt CreateReceipt(string orderId, decimal amount);

        Receipt GetReceipt(string receiptId);

        bool SendSmsInvoice(string receiptId, string phone);

        Receipt CancelReceipt(string receiptId);

        ReceiptState CheckReceipt(string receiptId);
    }
}
