/*
 * Stand-in for the host framework's marker of op-code definition classes (Torderel.Framework
 * .Diagnostics.RealTimeTracing.IOPCodeDefinition).
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public interface IOPCodeDefinition
    {
    }
}
