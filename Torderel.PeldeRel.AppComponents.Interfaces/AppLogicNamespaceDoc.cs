/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.AppLogic: the Outlook adapter imports
 * it, but names no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.AppLogic
{
    internal static class NamespaceDoc
    {
    }
}
