/*
 * Stand-in for the tool window of a docked window of the workplace host: the view it shows and the
 * group it is docked in (null once removed).
 */
using System.Windows.Forms;

namespace Torderel.Arbeitsplatz.Core.Interface.Services
{
    public class DockBarToolWindow
    {
        public DockBarToolWindow(string key, Control control)
        {
            Key = key;
            Control = control;
        }

        public string Key { get; }

        public Control Control { get; }

        public DockBarGroup Group { get; internal set; }
    }
}
