/*
 * Turns the ribbon's bitmaps into the picture objects Office asks an add-in for (IPictureDisp),
 * through the OLE picture support of Windows Forms' ActiveX host.
 */
using System.Drawing;
using System.Windows.Forms;
using stdole;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    internal sealed class PictureConverter : AxHost
    {
        private PictureConverter() : base(string.Empty)
        {
        }

        public static IPictureDisp ImageToPictureDisp(Image image)
        {
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
