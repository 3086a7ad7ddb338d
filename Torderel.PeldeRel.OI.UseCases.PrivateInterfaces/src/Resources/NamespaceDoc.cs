/*
 * The namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Resources: the document service
 * imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Resources
{
    internal static class NamespaceDoc
    {
    }
}
