/*
 * The namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.SmartParts: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.SmartParts
{
    internal static class NamespaceDoc
    {
    }
}
