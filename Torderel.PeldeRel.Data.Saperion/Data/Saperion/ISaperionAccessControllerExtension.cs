/*
 * Calls on the archive access controller: INI values read once per controller and then kept.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Torderel.PeldeRel.Data.Saperion
{
    public static class ISaperionAccessControllerExtension
    {
        private static readonly ConditionalWeakTable<ISaperionAccessController, Dictionary<string, string>> Caches =
            new ConditionalWeakTable<ISaperionAccessController, Dictionary<string, string>>();

        /// <summary>The INI value as ReadString gives it, read from the INI files on the first call only.</summary>
        public static string ReadCachedString(this ISaperionAccessController controller, string section, string key, string defaultValue)
        {
            Dictionary<string, string> cache = Caches.GetOrCreateValue(controller);
            string entry = section + "\u0001" + key + "\u0001" + defaultValue;
            lock (cache)
            {
                string value;
                if (!cache.TryGetValue(entry, out value))
                    cache[entry] = value = controller.ReadString(section, key, defaultValue);
                return value;
            }
        }
    }
}
