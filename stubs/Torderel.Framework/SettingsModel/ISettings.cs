/*
 * Stand-in for a settings object of the host's settings store (Torderel.Framework.SettingsModel
 * .ISettings): whether it changed, and its preparation before it is saved.
 */
namespace Torderel.Framework.SettingsModel
{
    public interface ISettings
    {
        bool IsDirty { get; set; }

        void PrepareSaving();
    }
}
