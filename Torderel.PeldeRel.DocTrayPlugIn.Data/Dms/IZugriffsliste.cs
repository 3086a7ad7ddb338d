/*
 * An access control list of the archive.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IZugriffsliste
    {
        string ID { get; }

        string Description { get; }
    }
}
