/*
 * Stand-in for the host's settings store (Torderel.Framework.SettingsModel.ISettingsManager): the
 * key of the settings context in use.
 */
namespace Torderel.Framework.SettingsModel
{
    public interface ISettingsManager
    {
        string ActiveSettingsContextKey { get; }
    }
}
