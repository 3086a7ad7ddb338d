/*
 * Stand-in for the host framework's drawing helper for screen resolutions (Torderel.Framework
 * .Windows.Forms.DpiDrawUtil): an icon as an image of the size asked for, scaled to the screen's
 * resolution.
 */
using System.Drawing;

namespace Torderel.Framework.Windows.Forms
{
    public static class DpiDrawUtil
    {
        /// <summary>The icon as an image of its own size.</summary>
        public static Image GetScaledImageFromIcon(Icon icon)
        {
            return icon == null ? null : GetScaledImageFromIcon(icon, icon.Size);
        }

        public static Image GetScaledImageFromIcon(Icon icon, Size size)
        {
            if (icon == null)
                return null;
            float scale;
            using (var graphics = Graphics.FromHwnd(System.IntPtr.Zero))
                scale = graphics.DpiX / 96f;
            using (var sized = new Icon(icon, new Size((int)(size.Width * scale), (int)(size.Height * scale))))
                return sized.ToBitmap();
        }
    }
}
