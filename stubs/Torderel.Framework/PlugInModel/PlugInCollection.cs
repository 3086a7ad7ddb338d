/*
 * Stand-in for the host framework's list of loaded plug-ins (IPlugInManager.PlugIns): their names;
 * adding an AssemblyPlugIn loads the plug-in from its assembly file, to be activated with the next
 * ActivatePlugIns.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Torderel.Framework.PlugInModel
{
    public sealed class PlugInCollection : IEnumerable<string>
    {
        private readonly PlugInManager manager;
        private readonly IEnumerable<string> names;

        internal PlugInCollection(PlugInManager manager, IEnumerable<string> names)
        {
            this.manager = manager;
            this.names = names;
        }

        public bool Contains(string plugInName)
        {
            foreach (string name in names)
            {
                if (name == plugInName)
                    return true;
            }
            return false;
        }

        public void Add(AssemblyPlugIn plugIn)
        {
            string file = plugIn.AssemblyFile;
            if (!File.Exists(file))
                file = Path.Combine(file, plugIn.AssemblyName + ".dll");
            manager.LoadPlugIn(Assembly.LoadFrom(file));
        }

        public IEnumerator<string> GetEnumerator()
        {
            return names.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
