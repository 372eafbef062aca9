using Newtonsoft.Json;

namespace ConfigManager.Models
{
    /// <summary>
    ///     Initial pay me config
    /// </summary>
    public interface IPayMeConfig
    {
        /// <summary>
        ///     domain for pay me
        /// </summary>
        string Server { get; set; }

        /// <summary>
        ///     Cash Register id
        /// </summary>
        string CashRegisterId { get; set; }

        /// <summary>
        ///     Cash Register password
        /// </summary>
        string CashRegisterPassword { get; set; }

        /// <summary>
        ///     Waiting time for payment
        /// </summary>
        int WaitingForPaymentInMinutes { get; set; }
    }
}
