namespace ConfigManager.Models
{
    /// <summary>
    ///     Initial click config
    /// </summary>
    public interface IClickConfig
    {
        /// <summary>
        ///     merchant id
        /// </summary>
        int MerchantId { get; set; }

        /// <summary>
        ///     merchant user id
        /// </summary>
        int MerchantUserId { get; set; }

        /// <summary>
        ///     merchant secret key
        /// </summary>
        string SecretKey { get; set; }

        /// <summary>
        ///     domain for click
        /// </summary>
        string Server { get; set; }

        /// <summary>
        ///     service id
        /// </summary>
        int ServiceId { get; set; }
    }
}
