/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel.Application: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel.Application
{
    internal static class NamespaceDoc
    {
    }
}
