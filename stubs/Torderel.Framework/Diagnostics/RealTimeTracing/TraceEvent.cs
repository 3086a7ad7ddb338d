/*
 * Stand-in for the host framework's traced events (Torderel.Framework.Diagnostics.RealTimeTracing
 * .TraceEvent): TraceException traces an exception that is about to be thrown and hands it back for the throw.
 */
using System;

namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public static class TraceEvent
    {
        public static TException TraceException<TException>(TException exception) where TException : Exception
        {
            Tracer.Error("TraceEvent", exception);
            return exception;
        }
    }
}
