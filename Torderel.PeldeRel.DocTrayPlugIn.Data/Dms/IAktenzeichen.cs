/*
 * A reference number (Aktenzeichen) of the chambers and associations with its area and year.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IAktenzeichen
    {
        string ReferenceNumber { get; }

        string Description { get; }

        string AreaNumber { get; }

        string Area { get; }

        string AdditionalInformation { get; }

        string Year { get; }
    }
}
