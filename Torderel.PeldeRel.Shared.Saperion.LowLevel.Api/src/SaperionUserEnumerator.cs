/*
 * Walks the users of the archive by index, handing out each item as IUser.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class SaperionUserEnumerator : SaperionCollectionEnumerator
    {
        public SaperionUserEnumerator(ISaperionCollection collection)
            : base(collection)
        {
        }

        public new IUser Current
        {
            get { return (IUser)base.Current; }
        }
    }
}
