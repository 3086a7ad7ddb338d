/*
 * Reads and writes the INI settings of the DMS client: the value of a key in a section, or a
 * default value when the key is not set; and the switches that the settings hold.
 */
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    public interface IDmsConfigurationHandler
    {
        /// <summary>The value of the key in the section; null when it is not set.</summary>
        string GetConfigurationValue(string section, string key);

        string GetConfigurationValue(string section, string key, string defaultValue);

        /// <summary>Sets the key of the section to the value in the INI file of the kind given.</summary>
        void SetConfigurationValue(string section, string key, string value, IniType iniType);

        /// <summary>Whether the mask semantics keep the subject in the extension of an extended topic.</summary>
        bool SaveTopic { get; }
    }
}
