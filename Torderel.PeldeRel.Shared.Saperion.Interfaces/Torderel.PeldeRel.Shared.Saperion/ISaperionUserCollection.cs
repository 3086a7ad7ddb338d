/*
 * The users of the archive as a collection whose items are IUser.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionUserCollection : ISaperionCollection
    {
        new IUser Add(string parm);
    }
}
