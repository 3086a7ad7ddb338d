/*
 * Stand-in for the host framework's service registration mark (Torderel.Framework.PlugInModel
 * .ServiceAttribute). The plug-in manager registers each class so marked in an activated assembly
 * as the service RegisterAs of the root work item, built at once or, with AddOnDemand, when first
 * asked for. The stand-in chooses the constructor itself, so further arguments are not used.
 */
using System;

namespace Torderel.Framework.PlugInModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute(Type registerAs, params object[] arguments)
        {
            RegisterAs = registerAs;
        }

        public Type RegisterAs { get; }

        public bool AddOnDemand { get; set; }
    }
}
