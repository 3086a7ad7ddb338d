/*
 * Walks the caches of the server of the archive by index, handing out each item as ICache.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class CacheEnumerator : SaperionServerCollectionEnumerator
    {
        public CacheEnumerator(ISaperionServerCollection collection)
            : base(collection)
        {
        }

        public new ICache Current
        {
            get { return (ICache)base.Current; }
        }
    }
}
