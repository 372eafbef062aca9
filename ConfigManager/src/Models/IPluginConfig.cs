namespace ConfigManager.Models
{
    /// <summary>
    ///     Initial plugin config
    /// </summary>
    public interface IPluginConfig
    {
        /// <summary>
        ///     Auto update server
        /// </summary>
        string UpdateServer { get; set; }

        /// <summary>
        ///     Extended logging
        /// </summary>
        bool IsEnabledExtendedLogging { get; set; }
    }
}
