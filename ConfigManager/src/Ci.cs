namespace ConfigManager
{
    /// <summary>
    ///     Stand for config initialization
    /// </summary>
    public static class Ci
    {
        /// <summary>
        ///     plugin costants used into license check process
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;
        /// <summary>
        ///     ELK server
        /// </summary>
        public const string ElkUrl = "https://elk.vendor.example";

        /// <summary>
        ///     Sentry DSN
        /// </summary>
        public const string SentryDsn = "https://YOUR_SENTRY_KEY@sentry.vendor.example/8";

        /// <summary>
        ///     Release plugin version
        /// </summary>
        public const string ReleaseVersion = "1.1.0.15152";
        /// <summary>
        ///     Release type
        /// </summary>
        public const string ReleaseType = "dev";

        /// <summary>
        ///     Project name of plugin 
        /// </summary>
        public const string ProjectName = "iiko-payme";

        /// <summary>
        ///     Source name
        /// </summary>
        public const string SourceName = "plugin";

        /// <summary>
        ///     Plugin name
        /// </summary>
        public const string PluginName = "GallanorPlugin";

        /// <summary>
        ///     User pin code 
        /// </summary>
        public const string IikoUserPin = "YOUR_USER_PIN";


        /// <summary>
        ///     PayMe payment name
        /// </summary>
        public const string PayMeTypesName = "PayMe";

        /// <summary>
        ///     Click payment name
        /// </summary>
        public const string ClickTypesName = "Click";

        /// <summary>
        ///     PayMe payment name for call center
        /// </summary>
        public const string PayMeCallCenterTypesName = "PayMe КЦ";

        /// <summary>
        ///     Click payment name for call center
        /// </summary>
        public const string ClickCallCenterTypesName = "Click КЦ";
    }
}
