/*
 * The wait cursor of the document tray: while enabled, the application shows the wait cursor.
 */
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Common
{
    public static class HourGlassWaitCursor
    {
        public static bool Enabled
        {
            get { return Application.UseWaitCursor; }
            set { Application.UseWaitCursor = value; }
        }
    }
}
