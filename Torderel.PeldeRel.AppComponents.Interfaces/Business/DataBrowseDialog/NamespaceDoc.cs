/*
 * The namespace Torderel.PeldeRel.AppComponents.Interfaces.Business.DataBrowseDialog: the app components import it, but name no type of it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.Business.DataBrowseDialog
{
    internal static class NamespaceDoc
    {
    }
}
