/*
 * Walks a collection of the archive server by index, from item 0 to item Count - 1, handing out
 * each item as the collection wraps it.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class SaperionServerCollectionEnumerator : SaperionCollectionEnumerator
    {
        public SaperionServerCollectionEnumerator(ISaperionServerCollection collection)
            : base(() => collection.Count, collection.Item)
        {
        }
    }
}
