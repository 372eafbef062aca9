/*
 * Overloads for adding query parameters to a RestSharp request; the compiler picks one by argument
 * type. Strings are added as is and other objects as compact JSON, and both are skipped when null.
 * DateTime and DateTimeOffset are value types, so they are always added, formatted by
 * PayMeDateFormat.
 */
using System;
using Newtonsoft.Json;
using PayMeRestClients.Models;
using RestSharp;

namespace PayMeRestClients.Extensions
{
    public static class RestRequestExtensions
    {
        private const string PayMeDateFormat = "yyyy-MM-dd"; // NOTE: http://developer.help.paycom.uz/PMwidget_rework/interfeisiktsietiszametneninspein/body/params/account
        
        public static IRestRequest AddQueryParameterIfNotNull(this IRestRequest request, string name, string value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            if (value == null)
                return request;

            return request.AddQueryParameter(name, value);
        }
        
        public static IRestRequest AddQueryParameterIfNotNull(this IRestRequest request, string name, object value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            if (value == null)
                return request;

            // Compact JSON: for example, an int array of 1 and 2 becomes [1,2].
            return request.AddQueryParameter(name, JsonConvert.SerializeObject(value, Formatting.None));
        }
        
        public static IRestRequest AddQueryParameterIfNotNull(this IRestRequest request, string name,
            DateTime value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            
            // The yyyy-MM-dd format drops the time of day and, in the DateTimeOffset overload, the
            // offset, so the date is the one seen in the value's own offset.
            return request.AddQueryParameter(name, value.ToString(PayMeDateFormat));
        }
        
        public static IRestRequest AddQueryParameterIfNotNull(this IRestRequest request,
            string name, DateTimeOffset value)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            
            return request.AddQueryParameter(name, value.ToString(PayMeDateFormat));
        }
    }
}
