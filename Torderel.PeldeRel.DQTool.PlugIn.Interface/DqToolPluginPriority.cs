/*
 * The priority of a check plug-in; the plug-in with the higher priority is preferred.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    public enum DqToolPluginPriority
    {
        Normal = 0,
        Medium = 1,
        Second = 2
    }
}
