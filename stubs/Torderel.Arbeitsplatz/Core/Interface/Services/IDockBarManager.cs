/*
 * Stand-in for the workplace host's dock bar (Torderel.Arbeitsplatz.Core.Interface.Services
 * .IDockBarManager): the docked tool windows of the workplace, found by key; a plug-in docks its
 * view under a key.
 */
using System.Windows.Forms;

namespace Torderel.Arbeitsplatz.Core.Interface.Services
{
    public interface IDockBarManager
    {
        /// <summary>The docked window under the key, or null.</summary>
        IDockBarWindow GetWindow(string key);

        /// <summary>Docks the view under the key, in place of the window docked under it before.</summary>
        IDockBarWindow AddWindow(string key, Control control);
    }
}
