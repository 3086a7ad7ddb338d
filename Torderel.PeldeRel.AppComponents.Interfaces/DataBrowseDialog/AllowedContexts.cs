/*
 * The contexts a picker dialog of the app components is opened in: none, or the filing of a
 * document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog
{
    public enum AllowedContexts
    {
        None,
        Document
    }
}
