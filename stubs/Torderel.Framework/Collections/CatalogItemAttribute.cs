/*
 * Stand-in for the host framework's base of the marks that enter a class into the type catalog
 * under the full name of the interface it is registered as (such as the app components'
 * MicropartItemAttribute); the plug-in manager enters each class so marked when it activates the
 * plug-in.
 */
using System;

namespace Torderel.Framework.Collections
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public abstract class CatalogItemAttribute : Attribute
    {
        protected CatalogItemAttribute(Type registerAs)
        {
            RegisterAs = registerAs;
        }

        public Type RegisterAs { get; }
    }
}
