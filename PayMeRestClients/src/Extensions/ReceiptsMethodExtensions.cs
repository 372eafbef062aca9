/*
 * Maps each ReceiptsMethod to the dotted method name that BodyBuilder.SetMethod writes into a
 * request body. The six names are private constants, so changing one changes every request that
 * uses that method.
 */
using System;
using PayMeRestClients.Enums;

namespace PayMeRestClients.Extensions
{
    public static class ReceiptsMethodExtensions
    {
        private const string NameCreateMethod = "receipts.create";
        private const string NamePayMethod = "receipts.pay";
        private const string NameSendMethod = "receipts.send";
        private const string NameCancelMethod = "receipts.cancel";
        private const string NameCheckMethod = "receipts.check";
        private const string NameGetMethod = "receipts.get";

        public static string GetMethodName(this ReceiptsMethod receiptsMethod)
        {
            switch (receiptsMethod)
            {
                case ReceiptsMethod.Create:
                    return NameCreateMethod;
                case ReceiptsMethod.Pay:
                    return NamePayMethod;
                case ReceiptsMethod.Send:
                    return NameSendMethod;
                case ReceiptsMethod.Cancel:
                    return NameCancelMethod;
                case ReceiptsMethod.Check:
                    return NameCheckMethod;
                case ReceiptsMethod.Get:
                    return NameGetMethod;
            }

            // Reached only for a value outside the six members, such as a cast integer; it yields
            // an empty name instead of an exception.
            return String.Empty;
        }
    }
}
