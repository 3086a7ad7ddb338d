/*
 * Stand-in for the namespace Torderel.Framework.ServiceBus.Runtime.WorkflowModule of the maker's
 * service bus, which the document tray plug-in imports without naming a type of it.
 */
namespace Torderel.Framework.ServiceBus.Runtime.WorkflowModule
{
    internal static class NamespaceDoc
    {
    }
}
