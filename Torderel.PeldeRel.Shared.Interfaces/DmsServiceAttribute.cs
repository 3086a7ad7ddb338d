/*
 * Marks a class as the implementation of a service type, optionally under an argument string
 * that tells several implementations of one type apart (for example "Client_MaskSemantic").
 * DmsServiceProvider finds the marked classes and creates them on request.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class DmsServiceAttribute : Attribute
    {
        public DmsServiceAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        /// <summary>
        /// The type that callers ask DmsServiceProvider for, usually an interface.
        /// </summary>
        public Type ServiceType { get; }

        /// <summary>
        /// The argument a caller passes to select this implementation; null or empty for the
        /// implementation asked for without one.
        /// </summary>
        public string Argument { get; set; }
    }
}
