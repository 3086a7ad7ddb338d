/*
 * An occasion (Ereignis) of the chambers and associations: a meeting of a committee in a year.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IEreignis
    {
        string ID { get; }

        string Shortname { get; }

        string Description { get; }

        string Year { get; }

        string Committee { get; }

        string Type { get; }
    }
}
