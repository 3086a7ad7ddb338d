/*
 * Stand-in for the host framework's creation mark (Torderel.Framework.ObjectBuilder
 * .CreateNewAttribute): the object builder fills the parameter or property with a new object of its
 * type, built and added to the items of the same work item.
 */
using System;

namespace Torderel.Framework.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class CreateNewAttribute : Attribute
    {
    }
}
