/*
 * A folder (Ordner) of an area of the filing plan.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IOrdner
    {
        string ID { get; }

        string Description { get; }
    }
}
