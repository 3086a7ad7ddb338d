namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    /// <summary>
    /// Collection of static configuration file settings
    /// </summary>
    public static class ConfigurationFile
    {
        /// <summary>
        /// Saperion model section 
        /// </summary>
        public static class Sections
        {
            /// <summary>
            /// Model
            /// </summary>
            public static string Model = "PELDEREL-Modell";
        }
        /// <summary>
        ///     Saperion section keys
        /// </summary>
        public static class Keys
        {
            /// <summary>
            /// Model placeholder client-key
            /// </summary>
            public static string PlaceholderClient = "PH_MANDANT";

            /// <summary>
            /// Model placeholder order-key
            /// </summary>
            public static string PlaceHolderOrder = "PH_AUFTRAG";
        }
        /// <summary>
        ///     Default saperion settings
        /// </summary>
        public static class Defaults
        {
            /// <summary>
            /// Model placeholder client value
            /// </summary>
            public static string DefaultPlaceholderClient = "999999999@999999999@Phantasy-Mandant";

            /// <summary>
            /// Model placeholder order value
            /// </summary>
            public static string DefaultPlaceholderOrder = "333333@Phantasy-Akte";
        }
    }
}
