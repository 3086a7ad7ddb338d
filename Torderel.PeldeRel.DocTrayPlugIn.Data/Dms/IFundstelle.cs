/*
 * A place of finding (Fundstelle) of a document.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IFundstelle
    {
        string ID { get; }

        string Description { get; }
    }
}
