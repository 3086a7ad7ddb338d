/*
 * Stand-in for the services of a host work item (WorkItem.Services). A service is looked up in the
 * work item, then in its parents up to the root: first the services registered there (built when
 * first asked for), then the work item itself when it is of the type asked for, so a work item,
 * its parent work items and interfaces such as IShellWorkItem are handed out as services too. An
 * interface that a work item is registered under ([WorkItem(typeof(I))]) is that work item: the
 * child of the work item asked, made when first asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;

namespace Torderel.Framework.WorkItemModel.ServiceModel
{
    public sealed class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly Dictionary<Type, Type> onDemand = new Dictionary<Type, Type>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        /// <param name="throwException">When set, a missing service is an error instead of null.</param>
        public TService Get<TService>(bool throwException)
        {
            return (TService)Get(typeof(TService), throwException);
        }

        public object Get(Type serviceType)
        {
            return Get(serviceType, false);
        }

        public object Get(Type serviceType, bool throwException)
        {
            for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
            {
                object service = workItem.Services.Find(serviceType);
                if (service != null)
                    return service;
                if (serviceType.IsInstanceOfType(workItem))
                    return workItem;
            }
            object registered = RegisteredWorkItem(serviceType);
            if (registered != null)
                return registered;
            if (throwException)
                throw new InvalidOperationException("No service of type " + serviceType.FullName + " is registered.");
            return null;
        }

        /// <summary>Registers a ready object as the service serviceType of this work item.</summary>
        public void Add(Type serviceType, object service)
        {
            services[serviceType] = service;
            onDemand.Remove(serviceType);
        }

        public void Add<TService>(TService service)
        {
            Add(typeof(TService), service);
        }

        /// <summary>Registers a class that is built in this work item when first asked for.</summary>
        public void AddOnDemand(Type serviceType, Type implementationType)
        {
            services.Remove(serviceType);
            onDemand[serviceType] = implementationType;
        }

        public bool Contains(Type serviceType)
        {
            return services.ContainsKey(serviceType) || onDemand.ContainsKey(serviceType);
        }

        public void Remove(Type serviceType)
        {
            services.Remove(serviceType);
            onDemand.Remove(serviceType);
        }

        /// <summary>Registers the object as the service of the type (the dependency form).</summary>
        public DependencyResolutionLocatorKey RegisterDependency(Type type, object value)
        {
            Add(type, value);
            return new DependencyResolutionLocatorKey(type, null);
        }

        public void UnregisterDependency(DependencyResolutionLocatorKey key)
        {
            Remove(key.Type);
        }

        private object RegisteredWorkItem(Type serviceType)
        {
            if (!serviceType.IsInterface || serviceType == typeof(ITypeCatalog))
                return null;
            var catalog = (ITypeCatalog)Get(typeof(ITypeCatalog), false);
            Type type = catalog?.GetRegisteredType(serviceType);
            if (type == null || !typeof(WorkItem).IsAssignableFrom(type))
                return null;
            return owner.WorkItems.FirstOrDefault(serviceType.IsInstanceOfType) ?? owner.WorkItems.AddNew(type);
        }

        private object Find(Type serviceType)
        {
            object service;
            if (services.TryGetValue(serviceType, out service))
                return service;
            Type implementationType;
            if (!onDemand.TryGetValue(serviceType, out implementationType))
                return null;
            service = ObjectFactory.Build(owner, implementationType);
            onDemand.Remove(serviceType);
            services[serviceType] = service;
            return service;
        }
    }
}
