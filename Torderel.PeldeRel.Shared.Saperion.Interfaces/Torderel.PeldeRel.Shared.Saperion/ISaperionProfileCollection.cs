/*
 * The profiles of the archive as a collection whose items are IProfile.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionProfileCollection : ISaperionCollection
    {
        new IProfile Add(string parm);
    }
}
