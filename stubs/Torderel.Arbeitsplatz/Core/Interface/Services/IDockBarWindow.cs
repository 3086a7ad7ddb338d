/*
 * Stand-in for a docked window of the workplace host (Torderel.Arbeitsplatz.Core.Interface.Services
 * .IDockBarWindow): its tool window, which sits in a group while it is docked.
 */
namespace Torderel.Arbeitsplatz.Core.Interface.Services
{
    public interface IDockBarWindow
    {
        string Key { get; }

        DockBarToolWindow ToolWindow { get; }
    }
}
