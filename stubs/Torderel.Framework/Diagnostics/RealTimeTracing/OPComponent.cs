/*
 * Stand-in for the host framework's trace components (Torderel.Framework.Diagnostics
 * .RealTimeTracing.OPComponent): those the parts name.
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public enum OPComponent
    {
        None = 0,
        Dibu = 1
    }
}
