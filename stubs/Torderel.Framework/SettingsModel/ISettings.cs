/*
 * Stand-in for the host framework's settings object (Torderel.Framework.SettingsModel.ISettings):
 * a serializable class of a plug-in's settings, whether it changed, told before it is saved.
 */
namespace Torderel.Framework.SettingsModel
{
    public interface ISettings
    {
        bool IsDirty { get; set; }

        void PrepareSaving();
    }
}
