/*
 * Walks the groups of the archive by index, handing out each item as IGroup.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class SaperionGroupEnumerator : SaperionCollectionEnumerator
    {
        public SaperionGroupEnumerator(ISaperionCollection collection)
            : base(collection)
        {
        }

        public new IGroup Current
        {
            get { return (IGroup)base.Current; }
        }
    }
}
