/*
 * The acls of the archive as a collection whose items are IAcl.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionAclCollection : ISaperionCollection
    {
        new IAcl Add(string parm);
    }
}
