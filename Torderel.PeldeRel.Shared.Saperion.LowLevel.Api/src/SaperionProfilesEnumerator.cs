/*
 * Walks the profiles of the archive by index, handing out each item as IProfile.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class SaperionProfilesEnumerator : SaperionCollectionEnumerator
    {
        public SaperionProfilesEnumerator(ISaperionCollection collection)
            : base(collection)
        {
        }

        public new IProfile Current
        {
            get { return (IProfile)base.Current; }
        }
    }
}
