/*
 * Stand-in for the workplace host's dock bar (Torderel.Arbeitsplatz.Core.Interface.Services
 * .IDockBarManager): the docked tool windows of the workplace, found by key.
 */
namespace Torderel.Arbeitsplatz.Core.Interface.Services
{
    public interface IDockBarManager
    {
        /// <summary>The docked window under the key, or null.</summary>
        IDockBarWindow GetWindow(string key);
    }
}
