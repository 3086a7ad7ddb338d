/*
 * A document tray plug-in's pages of the tray's settings dialog: the dialog has the plug-in add its
 * pages below the dialog's entry, tells it which page is shown (by its key), and has it save,
 * reset all settings, and dispose of its pages.
 */
using Torderel.Framework.MicroParts.SettingsDialog;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTraySettingsExtension
    {
        void LoadSettingsWorkItems(ISettingsDialogItem settingsDialogItem);

        void UpdateSettingsPage(string key);

        void SaveSettings();

        void ResetAllSettings();

        void DisposeSettingsWorkItems();
    }
}
