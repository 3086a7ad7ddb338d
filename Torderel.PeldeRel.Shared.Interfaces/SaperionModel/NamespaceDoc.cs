/*
 * The namespace Torderel.PeldeRel.Shared.Interfaces.SaperionModel: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.SaperionModel
{
    internal static class NamespaceDoc
    {
    }
}
