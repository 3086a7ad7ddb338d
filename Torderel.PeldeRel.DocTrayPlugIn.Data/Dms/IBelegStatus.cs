/*
 * A state of a record (Beleg).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBelegStatus
    {
        string ID { get; }

        string Description { get; }
    }
}
