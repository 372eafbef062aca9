/*
 * Converts strings to and from Base64 via UTF-8 bytes, so DecodeBase64 reverses EncodeBase64;
 * input that isn't valid Base64 makes Convert throw FormatException.
 */
using System;
using System.Text;

namespace PayMeRestClients.Extensions
{
    public static class StringMethods
    {
        public static string EncodeBase64(this string value)
        {
            var valueBytes = Encoding.UTF8.GetBytes(value);
            return Convert.ToBase64String(valueBytes);
        }
        
        public static string DecodeBase64(this string value)
        {
            var valueBytes = Convert.FromBase64String(value);
            return Encoding.UTF8.GetString(valueBytes);
        }
    }
}
