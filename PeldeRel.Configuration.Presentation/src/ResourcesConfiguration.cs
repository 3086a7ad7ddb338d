/*
 * The images of the configuration tool's views (icons of the help and selection buttons, error,
 * information and warning marks, the sorting and font-style buttons, the waiting animation), read
 * from the resource set PeldeRel.Configuration.Presentation.ResourcesConfiguration
 * (ResourcesConfiguration.resx and the image files of Resources/).
 */
namespace PeldeRel.Configuration.Presentation
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    public static class ResourcesConfiguration
    {
        /// <summary>
        /// Created lazily on first use and then reused for every image lookup.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// The base name must match the embedded resource set's name in this assembly, or every
        /// property below fails at lookup.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("PeldeRel.Configuration.Presentation.ResourcesConfiguration", typeof(ResourcesConfiguration).Assembly));

        /// <summary>
        /// When Culture is null, ResourceManager lookups fall back to the current UI culture.
        /// Setting it changes every later lookup.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property asks the resource manager on every access. A missing key gives null, and
        /// an entry of another type throws on the cast.
        /// </summary>
        public static Bitmap FI_Auswahldialog_16x16 => (Bitmap)ResourceManager.GetObject("FI_Auswahldialog_16x16", Culture);

        /// <summary>
        /// The entries ending in ImageIcon are stored as icons and cast to Icon. The other entries
        /// are cast to Bitmap.
        /// </summary>
        public static Icon FI_Auswahldialog_ImageIcon => (Icon)ResourceManager.GetObject("FI_Auswahldialog_ImageIcon", Culture);

        public static Bitmap FI_Fehler_16x16 => (Bitmap)ResourceManager.GetObject("FI_Fehler_16x16", Culture);

        public static Bitmap FI_Fett_16x16 => (Bitmap)ResourceManager.GetObject("FI_Fett_16x16", Culture);

        public static Bitmap FI_Hilfe_16x16 => (Bitmap)ResourceManager.GetObject("FI_Hilfe_16x16", Culture);

        public static Icon FI_Hilfe_ImageIcon => (Icon)ResourceManager.GetObject("FI_Hilfe_ImageIcon", Culture);

        public static Bitmap FI_Kursiv_16x16 => (Bitmap)ResourceManager.GetObject("FI_Kursiv_16x16", Culture);

        public static Bitmap FI_Sortieren_nach_oben_16x16 => (Bitmap)ResourceManager.GetObject("FI_Sortieren_nach_oben_16x16", Culture);

        public static Bitmap FI_Sortieren_nach_unten_16x16 => (Bitmap)ResourceManager.GetObject("FI_Sortieren_nach_unten_16x16", Culture);

        public static Bitmap FI_Unterstrichen_16x16 => (Bitmap)ResourceManager.GetObject("FI_Unterstrichen_16x16", Culture);

        public static Bitmap SI_Information_32x32 => (Bitmap)ResourceManager.GetObject("SI_Information_32x32", Culture);

        public static Bitmap SI_Warnung_32x32 => (Bitmap)ResourceManager.GetObject("SI_Warnung_32x32", Culture);

        /// <summary>
        /// Looked up like the other images: read on each access, with no caching in this class.
        /// </summary>
        public static Bitmap WaitingImage => (Bitmap)ResourceManager.GetObject("WaitingImage", Culture);
    }
}
