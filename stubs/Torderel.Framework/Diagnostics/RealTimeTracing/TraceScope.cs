/*
 * Stand-in for the host framework's real-time trace scope (Torderel.Framework.Diagnostics
 * .RealTimeTracing.TraceScope): it traces the start of an operation (its code and text) and, on
 * disposing, its end, done or not done.
 */
using System;
using System.Diagnostics;

namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public sealed class TraceScope : IDisposable
    {
        private readonly OPCode code;
        private readonly string text;
        private readonly Stopwatch watch = Stopwatch.StartNew();
        private bool done;

        public TraceScope(OPCode code, string text)
        {
            this.code = code;
            this.text = text;
            Tracer.Write("Scope", Convert.ToString(code), "Beginn: " + text);
        }

        /// <summary>Marks the operation as done.</summary>
        public void Done()
        {
            done = true;
        }

        public void Dispose()
        {
            Tracer.Write("Scope", Convert.ToString(code), (done ? "Ende: " : "Abbruch: ") + text + " (" + watch.ElapsedMilliseconds + " ms)");
        }
    }
}
