/*
 * Builds a Click fiscalization request for an order, but only while the current local time falls
 * inside one of the organization's dine-in fiscal windows. Organization and product data come from
 * a client resolved once for the class, with one product lookup per product line. Sums are sent as
 * whole numbers scaled by 100 and quantities scaled by 1000, and null is returned outside every
 * window.
 */
using ClickRestClients.Models;
using AlraTor;
using AlraTor.Models;
using AlraTor.Ninject;
using Ninject;
using PayMeRestClients.Queues;
using PayMeRestClients.Queues.Models;
using PayMePlugin.Extensions;
using PluginKernel.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Exceptions;
using System;

namespace Workers
{
    public static class OrderExtension
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by all calls.
        /// </summary>
        private static readonly IIxtanoClient _client = AlraTor.Ninject.Modules.GetIxtanoClient.Client();
        public static FiscalRequest ToFiscalRequest(this IOrder order, long paymentId, Guid terminalId)
        {
            int onePercents = 100;

            OrganizationDto organization = _client.GetOrganization(terminalId);
            var useFiscal = false;
            // Only the time of day is compared, strictly on both sides. A window from 09:00 to
            // 23:00 matches 12:30 but not exactly 09:00. One match is enough, and later windows
            // cannot undo it.
            foreach (var item in organization.DineInFiscalTimes)
            {
                var now = DateTime.Now.TimeOfDay;

                if (now > item.StartTime.TimeOfDay)
                {
                    if (now < item.EndTime.TimeOfDay)
                    {
                        useFiscal = true;
                    }
                }
            }
            if (useFiscal)
            {
                var fiscalRequest = new FiscalRequest
                {
                    Cash = order.ResultSum,
                    PaymentId = paymentId,
                    Items = new System.Collections.Generic.List<FiscalItem>()
                };

                // Only product lines become fiscal items, while Cash still holds the order's whole
                // ResultSum.
                foreach (var orderItem in order.Items)
                {
                    if (orderItem is IOrderProductItem productItem)
                    {
                        var product = _client.GetProduct(productItem.Product.Id);

                        // Take a line with ResultSum 125.50, Amount 2 and TaxPercent 12. It gives
                        // Price 12550 and Amount 2000, and VAT is 12550 * 12 / 100 = 1506.
                        fiscalRequest.Items.Add(new FiscalItem()
                        {
                            Name = product.Name,
                            SPIC = product.Ikpu,
                            Units = product.Units.ToUlongTryParse(), 
                            PackageCode = product.PackageCode,
                            Price = (productItem.ResultSum*100).ToUlongTryParse(),
                            Amount = (productItem.Amount * 1000).ToUlongTryParse(), 
                            VAT = ((productItem.ResultSum * 100) * productItem.Product.TaxPercent / onePercents).ToUlongTryParse(),
                            VATPercent = productItem.Product.TaxPercent.ToInt32TryParse(),
                            CommissionInfo = new CommissionInfo()
                            {
                                TIN = organization.Inn
                            }
                        });
                    }
                }
                return fiscalRequest;
            }
            else
            {
                return null;
            }
            
        }

    }
}
