/*
 * Stand-in for the host framework's dependency mark (Torderel.Framework.ObjectBuilder
 * .DependencyAttribute): the object builder fills the parameter or property with the object
 * registered under its type and Name (RegisterDependency) in the work item or its parents, and
 * without a Name also with an item or service of its type; NotPresentBehavior says what happens
 * when there is none.
 */
using System;

namespace Torderel.Framework.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class DependencyAttribute : Attribute
    {
        public string Name { get; set; }

        public NotPresentBehavior NotPresentBehavior { get; set; } = NotPresentBehavior.CreateNew;
    }
}
