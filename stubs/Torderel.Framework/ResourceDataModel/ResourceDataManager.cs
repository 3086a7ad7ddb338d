/*
 * Stand-in implementation of the host's resource data manager (see IResourceDataManager): a
 * resource set is the embedded .resources of that name in one of the loaded assemblies.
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
            object value = set?.GetObject(key);
            return value is T ? (T)value : default(T);
        }

        private ResourceManager Find(string resourceSet)
        {
            ResourceManager set;
            if (sets.TryGetValue(resourceSet, out set) && set != null)
                return set;
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies()
                                         .Where(candidate => !candidate.IsDynamic)
                                         .FirstOrDefault(candidate => candidate.GetManifestResourceNames().Contains(resourceSet + ".resources"));
            set = assembly == null ? null : new ResourceManager(resourceSet, assembly);
            sets[resourceSet] = set;
            return set;
        }
    }
}
