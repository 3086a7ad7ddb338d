/*
 * Stand-in: one setting of the current user, read from and written to its registry value (a
 * string; null when missing).
 */
using Microsoft.Win32;

namespace Torderel.ConfigDB
{
    public class ConfigEntry
    {
        private readonly string keyName;
        private readonly string name;

        public ConfigEntry(string keyName, string name)
        {
            this.keyName = keyName;
            this.name = name;
        }

        public string Value
        {
            get
            {
                using (var key = Registry.CurrentUser.OpenSubKey(keyName))
                    return key?.GetValue(name)?.ToString();
            }
            set
            {
                using (var key = Registry.CurrentUser.CreateSubKey(keyName))
                    key.SetValue(name, value);
            }
        }
    }
}
