/*
 * The drives of the archive server as a collection whose items are IDrive.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public interface IDrivesCollection : ISaperionServerCollection
    {
        IDrive Add(string scsiId, string parm);
        new IDrive Item(int index);
    }
}
