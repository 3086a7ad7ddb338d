/*
 * Stand-in implementation of the host's type catalog (see ITypeCatalog), filled by the plug-in
 * manager. A key finds the type entered under it, else the class of that full name among the
 * classes entered with their assemblies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torderel.Framework.Collections
{
    public sealed class TypeCatalog : ITypeCatalog
    {
        private readonly Dictionary<string, Type> keys = new Dictionary<string, Type>();
        private readonly List<Type> types = new List<Type>();

        public Type GetRegisteredType(string key)
        {
            Type type;
            if (key == null)
                return null;
            return keys.TryGetValue(key, out type) ? type : types.FirstOrDefault(entered => entered.FullName == key);
        }

        public Type GetRegisteredType(Type registeredAs)
        {
            return GetRegisteredType(registeredAs.FullName);
        }

        public IList<Type> GetRegisteredTypes()
        {
            return types.ToList();
        }

        public void Add(string key, Type type)
        {
            keys[key] = type;
            if (!types.Contains(type))
                types.Add(type);
        }

        /// <summary>Enters the classes of an assembly.</summary>
        public void AddAssembly(Assembly assembly)
        {
            types.AddRange(assembly.GetTypes().Where(type => type.IsClass && !types.Contains(type)));
        }
    }
}
