/*
 * The namespace Torderel.PeldeRel.DQTool.PlugIn.PlugIn: the ARP plug-in's shared-layer access
 * imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.PlugIn
{
    internal static class NamespaceDoc
    {
    }
}
