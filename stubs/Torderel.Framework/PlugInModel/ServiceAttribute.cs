/*
 * Stand-in for the host framework's service registration mark (Torderel.Framework.PlugInModel
 * .ServiceAttribute). The plug-in manager registers each class so marked in an activated assembly
 * as the service RegisterAs of the root work item; it is built when first asked for.
 */
using System;

namespace Torderel.Framework.PlugInModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute(Type registerAs)
        {
            RegisterAs = registerAs;
        }

        public Type RegisterAs { get; }

        /// <summary>Services are built on first use in the stand-in either way.</summary>
        public bool AddOnDemand { get; set; }
    }
}
