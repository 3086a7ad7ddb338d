/*
 * A recorded scope, opened by DmsRecorder.RecordScope: lines recorded inside it carry its op code,
 * and disposing it records the end of the scope with the return value that was set.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    public interface IRecorderScope : IDisposable
    {
        void RecordInformation(string message, params object[] args);

        void RecordInformation(object value);

        void SetScopeReturnValue(object value);
    }
}
