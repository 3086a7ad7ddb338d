/*
 * Stand-in for what happened to an entry of the item explorer that is not yet carried out
 * (Torderel.Framework.PresentationModel.ItemExplorerEntryAction).
 */
namespace Torderel.Framework.PresentationModel
{
    public enum ItemExplorerEntryAction
    {
        None,
        Created,
        Updated,
        Removed
    }
}
