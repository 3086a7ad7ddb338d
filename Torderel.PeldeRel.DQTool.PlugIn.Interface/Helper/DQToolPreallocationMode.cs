/*
 * Whether the manual cleansing preallocates a property: not at all (No, also named
 * NoPreallocation) or from every changed property (All).
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public enum DQToolPreallocationMode
    {
        No = 0,
        NoPreallocation = No,
        All = 1
    }
}
