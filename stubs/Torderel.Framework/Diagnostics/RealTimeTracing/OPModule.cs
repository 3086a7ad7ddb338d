/*
 * Stand-in for the host framework's trace modules (Torderel.Framework.Diagnostics.RealTimeTracing
 * .OPModule): the parts name only None.
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public enum OPModule
    {
        None = 0
    }
}
