/*
 * The strongly typed access to the plug-in's resources (Properties/Resources.resx): the help and
 * information images of its settings dialogs.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Torderel.PeldeRel.PlugIn.Dibu.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("Torderel.PeldeRel.PlugIn.Dibu.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Icon FI_Hilfe_ImageIcon => (Icon)ResourceManager.GetObject("FI_Hilfe_ImageIcon", Culture);

        internal static Bitmap FI_Hilfe_16x16 => (Bitmap)ResourceManager.GetObject("FI_Hilfe_16x16", Culture);

        internal static Bitmap FI_Information_32x32 => (Bitmap)ResourceManager.GetObject("FI_Information_32x32", Culture);
    }
}
