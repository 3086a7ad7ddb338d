/*
 * A course (Lehrgang) of the chambers and associations.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface ILehrgang
    {
        string ID { get; }

        string ShortID { get; }

        string Year { get; }

        string Description { get; }
    }
}
