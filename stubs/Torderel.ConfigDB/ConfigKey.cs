/*
 * Stand-in: a settings key of the current user (a registry key), whose entries are its values.
 */
namespace Torderel.ConfigDB
{
    public class ConfigKey
    {
        private readonly string keyName;

        public ConfigKey(string keyName)
        {
            this.keyName = keyName;
        }

        public ConfigEntry GetEntry(string name)
        {
            return new ConfigEntry(keyName, name);
        }
    }
}
