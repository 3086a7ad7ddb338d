/*
 * Walks the drives of the server of the archive by index, handing out each item as IDrive.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class DrivesEnumerator : SaperionServerCollectionEnumerator
    {
        public DrivesEnumerator(ISaperionServerCollection collection)
            : base(collection)
        {
        }

        public new IDrive Current
        {
            get { return (IDrive)base.Current; }
        }
    }
}
