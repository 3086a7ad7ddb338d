/*
 * Walks the global pools of the server of the archive by index, handing out each item as IGlobalPool.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class GlobalPoolEnumerator : SaperionServerCollectionEnumerator
    {
        public GlobalPoolEnumerator(ISaperionServerCollection collection)
            : base(collection)
        {
        }

        public new IGlobalPool Current
        {
            get { return (IGlobalPool)base.Current; }
        }
    }
}
