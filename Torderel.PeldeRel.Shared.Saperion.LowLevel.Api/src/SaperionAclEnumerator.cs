/*
 * Walks the access control lists of the archive by index, handing out each item as IAcl.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class SaperionAclEnumerator : SaperionCollectionEnumerator
    {
        public SaperionAclEnumerator(ISaperionCollection collection)
            : base(collection)
        {
        }

        public new IAcl Current
        {
            get { return (IAcl)base.Current; }
        }
    }
}
