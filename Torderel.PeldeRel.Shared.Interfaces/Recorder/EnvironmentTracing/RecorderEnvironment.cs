/*
 * The environments an environment tracer is added for.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing
{
    public static class RecorderEnvironment
    {
        public const string REASON_OFFICE_INTEGRATION = "OfficeIntegration";
    }
}
