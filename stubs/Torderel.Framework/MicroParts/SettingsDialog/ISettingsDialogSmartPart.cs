/*
 * Stand-in for a page view of the host's settings dialog (Torderel.Framework.MicroParts
 * .SettingsDialog.ISettingsDialogSmartPart).
 */
namespace Torderel.Framework.MicroParts.SettingsDialog
{
    public interface ISettingsDialogSmartPart
    {
    }
}
