/*
 * Hands out the program's services. A service is a class marked [DmsService(typeof(T))], or
 * [DmsService(typeof(T), Argument = "...")] where one type has several implementations. The
 * provider finds these classes in the loaded assemblies and in the assemblies of the program's
 * folder that use this library, once per process. GetService creates one instance per service type
 * and argument and hands the same one out on every later call; GetServiceComponent creates a new
 * instance on each call. A service type without such a class and without argument is one that the
 * program's layers register with the host framework ([Service]): it comes from a root work item
 * of the host into which the host framework and the program's assemblies are loaded as plug-ins,
 * with the host's type catalog and plug-in manager as its services, built on the first such
 * request. A service that neither provides is returned as null. GetDto creates a new data transfer
 * object on each call: an instance of the class marked
 * [DmsService(typeof(T))] without argument, built with the given context infos when it has a
 * constructor that takes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.Framework.Collections;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsServiceProvider
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<string, object> Instances = new Dictionary<string, object>();
        private static Dictionary<string, Type> _implementations;
        private static WorkItem _hostWorkItem;

        public static T GetService<T>() where T : class
        {
            return GetService<T>((string)null);
        }

        public static T GetService<T>(string argument) where T : class
        {
            return GetService(typeof(T), argument) as T;
        }

        /// <summary>
        /// Returns the given field's service when it is already set; otherwise resolves the
        /// service, stores it in the field and returns it.
        /// </summary>
        public static T GetService<T>(ref T service) where T : class
        {
            return service ?? (service = GetService<T>());
        }

        public static object GetService(Type serviceType, string argument)
        {
            if (serviceType == null)
                throw new ArgumentNullException(nameof(serviceType));

            var key = MakeKey(serviceType, argument);
            lock (SyncRoot)
            {
                if (!Instances.TryGetValue(key, out var instance))
                {
                    instance = CreateInstance(key) ?? (string.IsNullOrEmpty(argument) ? GetHostService(serviceType) : null);
                    if (instance != null)
                        Instances[key] = instance;
                }
                return instance;
            }
        }

        public static T GetServiceComponent<T>() where T : class
        {
            lock (SyncRoot)
            {
                return CreateInstance(MakeKey(typeof(T), null)) as T;
            }
        }

        public static T GetDto<T>() where T : class
        {
            return GetDto(typeof(T), null) as T;
        }

        public static T GetDto<T>(IDictionary<string, string> contextInfos) where T : class
        {
            return GetDto(typeof(T), contextInfos) as T;
        }

        public static object GetDto(Type dtoType)
        {
            return GetDto(dtoType, null);
        }

        public static object GetDto(Type dtoType, IDictionary<string, string> contextInfos)
        {
            if (dtoType == null)
                throw new ArgumentNullException(nameof(dtoType));

            Type implementation;
            lock (SyncRoot)
            {
                if (_implementations == null)
                    _implementations = FindImplementations();
                if (!_implementations.TryGetValue(MakeKey(dtoType, null), out implementation))
                    return null;
            }
            var withContext = contextInfos == null ? null : implementation.GetConstructor(new[] { typeof(IDictionary<string, string>) });
            return withContext != null ? withContext.Invoke(new object[] { contextInfos }) : Activator.CreateInstance(implementation, true);
        }

        private static object GetHostService(Type serviceType)
        {
            if (_hostWorkItem == null)
            {
                var root = new WorkItem();
                root.InitializeRootWorkItem();
                var typeCatalog = new TypeCatalog();
                root.Services.Add<ITypeCatalog>(typeCatalog);
                var plugInManager = new PlugInManager(root, typeCatalog);
                root.Services.Add<IPlugInManager>(plugInManager);
                plugInManager.LoadPlugIn(typeof(WorkItem).Assembly);
                foreach (var assembly in GetServiceAssemblies())
                    plugInManager.LoadPlugIn(assembly);
                plugInManager.ActivatePlugIns();
                _hostWorkItem = root;
            }
            return _hostWorkItem.Services.Get(serviceType);
        }

        private static string MakeKey(Type serviceType, string argument)
        {
            // An empty argument and none at all select the same implementation.
            return serviceType.AssemblyQualifiedName + "|" + (argument ?? string.Empty);
        }

        private static object CreateInstance(string key)
        {
            if (_implementations == null)
                _implementations = FindImplementations();
            return _implementations.TryGetValue(key, out var implementation)
                ? Activator.CreateInstance(implementation, true)
                : null;
        }

        private static Dictionary<string, Type> FindImplementations()
        {
            var implementations = new Dictionary<string, Type>();
            foreach (var assembly in GetServiceAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }

                foreach (var type in types)
                {
                    IEnumerable<DmsServiceAttribute> attributes;
                    try
                    {
                        attributes = type.GetCustomAttributes<DmsServiceAttribute>(false);
                    }
                    catch (Exception e) when (e is TypeLoadException || e is FileNotFoundException)
                    {
                        continue;
                    }

                    foreach (var attribute in attributes)
                    {
                        var key = MakeKey(attribute.ServiceType, attribute.Argument);
                        if (!implementations.ContainsKey(key))
                            implementations.Add(key, type);
                    }
                }
            }
            return implementations;
        }

        /// <summary>
        /// The loaded assemblies plus those of the program's folder, keeping only this library and
        /// the assemblies that reference it, as only they can carry the DmsService attribute.
        /// </summary>
        private static IEnumerable<Assembly> GetServiceAssemblies()
        {
            var own = typeof(DmsServiceProvider).Assembly.GetName().Name;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")))
            {
                try
                {
                    var name = AssemblyName.GetAssemblyName(file).Name;
                    if (assemblies.All(a => a.GetName().Name != name))
                        assemblies.Add(Assembly.LoadFrom(file));
                }
                catch (Exception e) when (e is BadImageFormatException || e is FileLoadException || e is FileNotFoundException)
                {
                }
            }
            return assemblies.Where(a => a.GetName().Name == own || a.GetReferencedAssemblies().Any(r => r.Name == own));
        }
    }
}
