/*
 * The document tray plug-in's calls on the program's archive access controller: INI values read
 * once per controller and then kept; the login that archiving needs, made now unless it is made
 * already (waiting for one that another thread is making), with the message DKO10003 to the user
 * when there is none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Data.Saperion;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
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

        /// <summary>Whether the user is logged in to the archive, after a login made now if needed.</summary>
        public static bool WaitForLogInAndShowMessage(this ISaperionAccessController controller, IMessageManager messageManager, WorkItem owner)
        {
            if (!controller.IsUserLogged)
                controller.UserLogin();
            if (controller.IsUserLogged)
                return true;
            messageManager.Show(owner, "DKO10003");
            return false;
        }
    }
}
