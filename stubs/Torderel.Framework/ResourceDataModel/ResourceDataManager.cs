/*
 * Stand-in implementation of the host's resource manager (see IResourceDataManager). A resource
 * set is the embedded resource "<set>.resources" of a loaded assembly (the .resx of a plug-in); a
 * key or set that is not there gives the default of the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.ResourceDataModel
{
    [Service(typeof(IResourceDataManager))]
    public sealed class ResourceDataManager : IResourceDataManager
    {
        private readonly Dictionary<string, ResourceManager> sets = new Dictionary<string, ResourceManager>();

        public T Get<T>(string key, string resourceSet)
        {
            ResourceManager set = Find(resourceSet);
            object value = set == null ? null : set.GetObject(key);
            return value is T ? (T)value : default(T);
        }

        private ResourceManager Find(string resourceSet)
        {
            lock (sets)
            {
                ResourceManager set;
                if (!sets.TryGetValue(resourceSet, out set))
                {
                    Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(candidate =>
                        !candidate.IsDynamic && candidate.GetManifestResourceNames().Contains(resourceSet + ".resources"));
                    if (assembly == null)
                        return null;
                    sets[resourceSet] = set = new ResourceManager(resourceSet, assembly);
                }
                return set;
            }
        }
    }
}
