/*
 * Stand-in for the host framework's settings object (Torderel.Framework.SettingsModel.ISettings):
 * a serializable class of a plug-in's settings, told before it is saved.
 */
namespace Torderel.Framework.SettingsModel
{
    public interface ISettings
    {
        void PrepareSaving();
    }
}
