/*
 * The document tray's timing service (see IBenchmarkTraceService): disposing a scope traces the
 * step's text and its duration in milliseconds.
 */
using System;
using System.Diagnostics;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;

namespace PeldeRel.Dokumentekorb.Public
{
    [Service(typeof(IBenchmarkTraceService))]
    public class BenchmarkTraceService : IBenchmarkTraceService
    {
        public IDisposable TraceScope(string step, params object[] args)
        {
            return new Scope(Tracer.Format(step, args));
        }

        private sealed class Scope : IDisposable
        {
            private readonly string step;
            private readonly Stopwatch watch = Stopwatch.StartNew();

            public Scope(string step)
            {
                this.step = step;
            }

            public void Dispose()
            {
                Tracer.Information("PeldeRel.Dokumentekorb.Benchmark", "{0}: {1} ms", step, watch.ElapsedMilliseconds);
            }
        }
    }
}
