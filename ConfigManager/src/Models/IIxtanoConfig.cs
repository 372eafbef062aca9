namespace ConfigManager.Models
{
    /// <summary>
    ///     Initial ixtano connector
    /// </summary>
    public interface IIxtanoConfig
    {
        /// <summary>
        ///     Token of integration
        /// </summary>
        string OrganizationToken { get; set; }

        /// <summary>
        ///     Ixtano server
        /// </summary>
        string OrganizationUrl { get; set; }

        ///<summary>
        /// Menu url
        ///</summary>
        string MenuUrl { get; set; }

        ///<summary>
        /// Menu token
        ///</summary>
        string MenuToken { get; set; }

        /// <summary>
        /// Copies all four values from the given config and writes them to the config file, keeping
        /// other settings intact.
        /// </summary>
        void Update(IIxtanoConfig config);
    }
}
