/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel.ConfigurationItems: the ARP plug-in
 * imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel.ConfigurationItems
{
    internal static class NamespaceDoc
    {
    }
}
