/*
 * Stand-in for the host framework's op-code tags (Torderel.Framework.Diagnostics.RealTimeTracing
 * .OPCodeTags). The parts pass only "no tag", under four spellings.
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public enum OPCodeTags
    {
        None = 0,
        NONE = None,
        OPTag_None = None,
        Default = None
    }
}
