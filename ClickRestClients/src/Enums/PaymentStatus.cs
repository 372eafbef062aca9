namespace ClickRestClients.Enums
{
    /// <summary>
    /// State of a Click payment as the plug-in sees it.
    /// </summary>
    public enum PaymentStatus
    {
        /// <summary>The status could not be got, or Click reports the payment as failed.</summary>
        Error = -1,

        /// <summary>No payment yet, or it is still being processed.</summary>
        Waiting = 0,

        /// <summary>The payment is made.</summary>
        Confirmed = 2
    }
}
