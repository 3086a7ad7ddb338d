/*
 * The document tray's timing of its steps: a scope traces how long the step it names took.
 */
using System;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IBenchmarkTraceService
    {
        IDisposable TraceScope(string step, params object[] args);
    }
}
