/*
 * An area (Bereich) of the filing plan: its id, name and the name the DMS shows.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBereich
    {
        string ID { get; }

        string Description { get; }

        string Description_Dms { get; }
    }
}
