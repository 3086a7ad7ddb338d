/*
 * Stand-in for the host framework's type catalog (Torderel.Framework.Collections.ITypeCatalog): the
 * classes of the activated plug-ins, with the work items and smart parts under their keys.
 */
using System;
using System.Collections.Generic;

namespace Torderel.Framework.Collections
{
    public interface ITypeCatalog
    {
        /// <summary>The type registered under the key, or null.</summary>
        Type GetRegisteredType(string key);

        /// <summary>The type registered for the interface (under its full name), or null.</summary>
        Type GetRegisteredType(Type registeredAs);

        /// <summary>Every class of the activated plug-ins.</summary>
        IList<Type> GetRegisteredTypes();

        void Add(string key, Type type);
    }
}
