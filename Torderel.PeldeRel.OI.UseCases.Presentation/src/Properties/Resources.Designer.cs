/*
 * Access to the resources of the office integration's dialogs (Resources.resx): the images of the
 * dialogs and the progress window, and the texts of the warnings the user may switch off, found
 * by their message ids.
 */
namespace Torderel.PeldeRel.OI.UseCases.Presentation.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Torderel.PeldeRel.OI.UseCases.Presentation.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap ErrorMiddle
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ErrorMiddle", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FI_Brief_48x48
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FI_Brief_48x48", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FI_Check_Ok_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FI_Check_Ok_16x16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FI_Check_offen_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FI_Check_offen_16x16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FI_Datei_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FI_Datei_16x16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FI_Dokumentenablage_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FI_Dokumentenablage_16x16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FI_Dokumentenablage_Datei_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FI_Dokumentenablage_Datei_16x16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap HandStopMiddle
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("HandStopMiddle", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap OkMiddle
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OkMiddle", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap SI_Warnung_Middle
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SI_Warnung_Middle", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap Uhr_Datei_Gross
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Uhr_Datei_Gross", resourceCulture); }
        }

        internal static string OiDmsSaveAsWarning
        {
            get { return ResourceManager.GetString("OiDmsSaveAsWarning", resourceCulture); }
        }

        internal static string OiDmsCancelAttachmentsSelection
        {
            get { return ResourceManager.GetString("OiDmsCancelAttachmentsSelection", resourceCulture); }
        }
    }
}
