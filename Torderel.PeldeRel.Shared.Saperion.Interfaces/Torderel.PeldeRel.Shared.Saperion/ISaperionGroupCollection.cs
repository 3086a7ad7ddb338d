/*
 * The groups of the archive as a collection whose items are IGroup.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionGroupCollection : ISaperionCollection
    {
        new IGroup Add(string parm);
    }
}
