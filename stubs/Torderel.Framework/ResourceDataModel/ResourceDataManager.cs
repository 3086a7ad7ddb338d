/*
 * Stand-in implementation of the host's resource data manager (see IResourceDataManager), a
 * service of the root work item: a resource set is the embedded .resources of that name in one of
 * the loaded assemblies; an image or icon of a set may also be an embedded file named
 * <set>.<key>.<extension>. A key without a set is looked up in every such resource set; a key or
 * set that is not there (yet) gives the default of the type (the host's common images are not part
 * of the stand-in).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.ResourceDataModel
{
    [Service(typeof(IResourceDataManager))]
    public sealed class ResourceDataManager : IResourceDataManager
    {
        private const string Suffix = ".resources";
        private readonly Dictionary<string, ResourceManager> sets = new Dictionary<string, ResourceManager>();

        public T Get<T>(string key, string resourceSet)
        {
            object value = Find(resourceSet)?.GetObject(key) ?? GetFile(key, resourceSet, typeof(T));
            return value is T ? (T)value : default(T);
        }

        public T Get<T>(string key)
        {
            foreach (Assembly assembly in Assemblies())
            {
                foreach (string name in assembly.GetManifestResourceNames().Where(name => name.EndsWith(Suffix, StringComparison.Ordinal)))
                {
                    object value = Find(name.Substring(0, name.Length - Suffix.Length))?.GetObject(key);
                    if (value is T)
                        return (T)value;
                }
            }
            return default(T);
        }

        public T GetUsingFallback<T>(string key, string resourceSet)
        {
            T value = Get<T>(key, resourceSet);
            return value != null ? value : Get<T>(key);
        }

        private ResourceManager Find(string resourceSet)
        {
            lock (sets)
            {
                ResourceManager set;
                if (!sets.TryGetValue(resourceSet, out set))
                {
                    Assembly assembly = Assemblies().FirstOrDefault(candidate => candidate.GetManifestResourceNames().Contains(resourceSet + Suffix));
                    if (assembly == null)
                        return null;
                    sets[resourceSet] = set = new ResourceManager(resourceSet, assembly);
                }
                return set;
            }
        }

        private static object GetFile(string key, string resourceSet, Type type)
        {
            string prefix = resourceSet + "." + key + ".";
            foreach (Assembly assembly in Assemblies())
            {
                string name = assembly.GetManifestResourceNames().FirstOrDefault(candidate => candidate.StartsWith(prefix, StringComparison.Ordinal));
                if (name == null)
                    continue;
                using (Stream stream = assembly.GetManifestResourceStream(name))
                {
                    if (type == typeof(Icon))
                        return new Icon(stream);
                    var bytes = new MemoryStream();
                    stream.CopyTo(bytes);
                    return new Bitmap(bytes);
                }
            }
            return null;
        }

        private static IEnumerable<Assembly> Assemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(candidate => !candidate.IsDynamic);
        }
    }
}
