/*
 * The object builder of the host stand-in. Build creates an object of a type in a work item: it
 * calls the [InjectionConstructor] (else the only or the parameterless public constructor), fills
 * its parameters and then its public properties marked [ServiceDependency], [CreateNew],
 * [Dependency] or [State], and wires it (BuildUp). A work item built this way becomes a child of
 * the work item it is built in and is then initialized. Wiring registers the object's
 * [EventPublication] events and [EventSubscription] methods with the root's event broker and its
 * [StateChanged] methods with the work item's State; an IBuilderAware object is then told its id.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.ObjectBuilder
{
    internal static class ObjectFactory
    {
        public static object Build(WorkItem context, Type type, string id = null)
        {
            ConstructorInfo constructor = ChooseConstructor(type);
            object[] args = constructor.GetParameters()
                                       .Select(parameter => Resolve(context, context, parameter.ParameterType, parameter, parameter.Name, null))
                                       .ToArray();
            object item = Invoke(() => constructor.Invoke(args));
            BuildUp(context, item, id);
            return item;
        }

        /// <summary>
        /// Builds up an existing object in the work item: a work item becomes its child, any other
        /// object gets its marked properties filled and is wired.
        /// </summary>
        public static void BuildUp(WorkItem context, object item, string id)
        {
            var workItem = item as WorkItem;
            if (workItem != null)
            {
                if (workItem.Parent == null && workItem != context.RootWorkItem)
                    workItem.Attach(context, id);
                context.WorkItems.Store(workItem, id);
                return;
            }
            InjectProperties(context, context, item);
            context.Manage(item);
            (item as IBuilderAware)?.OnBuiltUp(id);
        }

        /// <summary>
        /// Fills the public properties marked [ServiceDependency], [CreateNew], [Dependency] or
        /// [State]; services come from serviceContext, the rest from owner.
        /// </summary>
        public static void InjectProperties(WorkItem owner, WorkItem serviceContext, object item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0 || !property.GetCustomAttributes(true).Any(IsInjectionMark))
                    continue;
                bool ignore;
                object value = Resolve(owner, serviceContext, property.PropertyType, property, property.Name, property, out ignore);
                if (!ignore)
                    Invoke(() => { property.SetValue(item, value, null); return null; });
            }
        }

        /// <summary>Calls a reflected member and rethrows what it throws as it is.</summary>
        public static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }

        private static bool IsInjectionMark(object attribute)
        {
            return attribute is ServiceDependencyAttribute || attribute is CreateNewAttribute ||
                   attribute is DependencyAttribute || attribute is StateAttribute;
        }

        private static ConstructorInfo ChooseConstructor(Type type)
        {
            ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            ConstructorInfo constructor =
                constructors.FirstOrDefault(candidate => candidate.IsDefined(typeof(InjectionConstructorAttribute), true)) ??
                (constructors.Length == 1 ? constructors[0] : null) ??
                constructors.FirstOrDefault(candidate => candidate.GetParameters().Length == 0);
            if (constructor == null)
                throw new InvalidOperationException("No constructor of " + type.FullName + " can be chosen.");
            return constructor;
        }

        private static object Resolve(WorkItem owner, WorkItem serviceContext, Type type, ICustomAttributeProvider member, string name, PropertyInfo property)
        {
            bool ignore;
            return Resolve(owner, serviceContext, type, member, name, property, out ignore);
        }

        private static object Resolve(WorkItem owner, WorkItem serviceContext, Type type, ICustomAttributeProvider member, string name, PropertyInfo property, out bool ignore)
        {
            ignore = false;
            object[] marks = member.GetCustomAttributes(true);

            var service = marks.OfType<ServiceDependencyAttribute>().FirstOrDefault();
            if (service != null)
                return serviceContext.Services.Get(service.Type ?? type, service.Required);

            if (marks.OfType<CreateNewAttribute>().Any())
                return owner.Items.AddNew(type);

            var state = marks.OfType<StateAttribute>().FirstOrDefault();
            if (state != null)
            {
                string key = state.Key ?? name;
                if (owner.State.Contains(key))
                    return owner.State[key];
                ignore = property != null;
                return DefaultOf(type);
            }

            var dependency = marks.OfType<DependencyAttribute>().FirstOrDefault();
            if (dependency != null)
                return ResolveDependency(owner, type, dependency, property, out ignore);

            // An unmarked constructor parameter gets the service of its type, when there is one.
            return serviceContext.Services.Get(type) ?? DefaultOf(type);
        }

        private static object ResolveDependency(WorkItem owner, Type type, DependencyAttribute dependency, PropertyInfo property, out bool ignore)
        {
            ignore = false;
            var key = new DependencyResolutionLocatorKey(type, dependency.Name);
            for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
            {
                object value;
                if (workItem.Dependencies.TryGetValue(key, out value))
                    return value;
            }
            if (dependency.Name == null)
            {
                object found = owner.Items.FirstOrDefault(type.IsInstanceOfType) ?? owner.Services.Get(type);
                if (found != null)
                    return found;
            }
            switch (dependency.NotPresentBehavior)
            {
                case NotPresentBehavior.CreateNew:
                    object created = owner.Items.AddNew(type);
                    owner.Dependencies[key] = created;
                    return created;
                case NotPresentBehavior.Ignore:
                    ignore = property != null;
                    return DefaultOf(type);
                case NotPresentBehavior.Throw:
                    throw new InvalidOperationException("No dependency " + type.FullName + " named '" + dependency.Name + "' is registered.");
                default:
                    return DefaultOf(type);
            }
        }

        private static object DefaultOf(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
