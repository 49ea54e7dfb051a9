namespace GooglePlayGames
{
    /// <summary>
    /// The version keys are strings, so their leading zeros are kept. VersionInt and VersionString
    /// are documented as the same release, so change them together.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version key of the plugin used by the C++ layer
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The version key of the plugin used by Unity 5.0 and higher
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The version number of the plugin as integer
        /// </summary>
        public const int VersionInt = 2336;

        /// <summary>
        /// The version number of the plugin as string
        /// </summary>
        public const string VersionString = "0.9.20";

        /// <summary>
        /// Do not use! Left for compatibility. Use VersionKeyCPP or VersionKeyU5
        /// </summary>
        public const string VersionKey = "00920";

        public const int MinGmsCoreVersionCode = 0;
    }
}
