/*
 * Joins a config's cash register id and password with a colon (id a, password b gives a:b); a null
 * config throws.
 */
using System;
using ConfigManager.Models;
using RestSharp;

namespace PayMeRestClients.Extensions
{
    public static class PayMeConfigExtensions
    {
        public static string GetXAuthValue(this IPayMeConfig payMeConfig)
        {
            if (payMeConfig == null) throw new ArgumentNullException(nameof(payMeConfig));

            return payMeConfig.CashRegisterId + ":" + payMeConfig.CashRegisterPassword;
        }
    }
}
