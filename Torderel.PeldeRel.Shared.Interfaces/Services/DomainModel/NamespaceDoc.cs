/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.Services.DomainModel: the business layer
 * imports it, but names no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.DomainModel
{
    internal static class NamespaceDoc
    {
    }
}
