/*
 * Stand-in for the host framework's trace manager (Tracer.TraceManager): whether tracing is
 * switched on and at which level. The stand-in's tracer writes every line whatever they are; a
 * tool switches them for the time of a job and back.
 */
namespace Torderel.Framework.Diagnostics
{
    public sealed class TraceManager
    {
        public bool TracingEnabled { get; set; }

        public Level TraceLevel { get; set; } = Level.Unspecified;
    }
}
