/*
 * Builds a receipt's payment link from the scheme and host of the configured server plus the
 * receipt id, and writes it to the console before returning it.
 */
using System;
using ConfigManager;
using ConfigManager.Models;
using Ninject;
using PayMeRestClients.Models;

namespace PayMeRestClients.Extensions
{
    /// <summary>
    /// Builds the payment link for a receipt.
    /// </summary>
    public static class ReceiptExtensions
    {
        // NOTE: http://developer.help.paycom.uz/metody-obshcshego-naznacheniya/systema_vystavleniya_schetov_s_vyvodom_v_merchant_api_authorization_bonus/cheki_receipts.create
        public static string GetPayLink(this Receipt receipt)
        {
            if (receipt == null) throw new ArgumentNullException(nameof(receipt));

            // Resolved from the kernel on every call.
            var payMeConfig = ConfigDIController.Kernel.Get<IPayMeConfig>();
            var serverUri = new Uri(payMeConfig.Server);
            var linkPayMeReceipt = serverUri.Scheme + "://" + serverUri.Authority + "/" + receipt.Id;

            Console.WriteLine(linkPayMeReceipt);

            return linkPayMeReceipt;
        }
    }
}
