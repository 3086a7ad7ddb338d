/*
 * Stand-in for the host framework's settings manager (Torderel.Framework.SettingsModel
 * .ISettingsManager): settings objects stored under a context and a key, and the key of the
 * settings context in use.
 */
namespace Torderel.Framework.SettingsModel
{
    public interface ISettingsManager
    {
        string ActiveSettingsContextKey { get; }

        T ReadSettings<T>(string context, string key, bool reload, NotPresentBehavior notPresentBehavior) where T : class, ISettings, new();

        void WriteSettings(string context, ISettings settings, string key);
    }
}
