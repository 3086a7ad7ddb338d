/*
 * Stand-in for the host framework's dependency key (Torderel.Framework.ObjectBuilder
 * .DependencyResolutionLocatorKey): a type and a name under which an object is registered.
 */
using System;

namespace Torderel.Framework.ObjectBuilder
{
    public sealed class DependencyResolutionLocatorKey
    {
        public DependencyResolutionLocatorKey(Type type, string id)
        {
            Type = type;
            ID = id;
        }

        public Type Type { get; }

        public string ID { get; }

        public override bool Equals(object obj)
        {
            var other = obj as DependencyResolutionLocatorKey;
            return other != null && other.Type == Type && other.ID == ID;
        }

        public override int GetHashCode()
        {
            return (Type == null ? 0 : Type.GetHashCode()) ^ (ID == null ? 0 : ID.GetHashCode());
        }
    }
}
