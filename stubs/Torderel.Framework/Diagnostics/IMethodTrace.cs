/*
 * Stand-in for the host framework's method trace (Torderel.Framework.Diagnostics.IMethodTrace):
 * what Tracer.TraceMethod returns. Disposing it writes the leaving line with the return value that
 * Tracer.SetMethodReturnValue stored.
 */
using System;

namespace Torderel.Framework.Diagnostics
{
    public interface IMethodTrace : IDisposable
    {
        /// <summary>The value written with the leaving line.</summary>
        object ReturnValue { get; set; }

        void SetMethodReturnValue(object value);
    }
}
