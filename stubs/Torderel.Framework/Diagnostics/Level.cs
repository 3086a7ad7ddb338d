/*
 * Stand-in for the host framework's trace level (Torderel.Framework.Diagnostics.Level): the levels
 * the parts pass to Tracer.TraceMethod and Tracer.SetMethodReturnValue. The stand-in writes every
 * level to its log; the level is written with each line. The trace manager is switched to
 * Unspecified, Detail, Debug, Warning or Error.
 */
namespace Torderel.Framework.Diagnostics
{
    public enum Level
    {
        All,
        Verbose,
        Trace,
        DebugLevel1,
        Method,
        Function,
        Variable,
        Component,
        Info,
        Standard,
        High,
        NSA,
        Unspecified,
        Detail,
        Debug,
        Warning,
        Error
    }
}
