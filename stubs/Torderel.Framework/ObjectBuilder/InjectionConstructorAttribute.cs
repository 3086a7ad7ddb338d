/*
 * Stand-in for the host framework's constructor choice (Torderel.Framework.ObjectBuilder
 * .InjectionConstructorAttribute): the object builder calls the marked constructor.
 */
using System;

namespace Torderel.Framework.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }
}
