/*
 * Stand-in for the host framework's service injection mark (Torderel.Framework.ServiceModel
 * .ServiceDependencyAttribute). On a constructor parameter or property it makes the object builder
 * fill it with the service of its type (or of Type) from the work item's services, which also hand
 * out the work item itself and its parents. A missing service gives null, or an error when Required.
 */
using System;

namespace Torderel.Framework.ServiceModel
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        /// <summary>The service type to fetch when it differs from the member's type.</summary>
        public Type Type { get; set; }

        /// <summary>When set, a missing service is an error.</summary>
        public bool Required { get; set; }
    }
}
