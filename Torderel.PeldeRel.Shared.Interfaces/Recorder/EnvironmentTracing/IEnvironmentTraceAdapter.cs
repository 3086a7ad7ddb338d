/*
 * A tracer of an environment (such as the Office integration) that the recorder hands every
 * recorded line to, once added with DmsRecorder.AddEnvironmentTracer.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing
{
    public interface IEnvironmentTraceAdapter
    {
        void Write(string environment, string line);
    }
}
