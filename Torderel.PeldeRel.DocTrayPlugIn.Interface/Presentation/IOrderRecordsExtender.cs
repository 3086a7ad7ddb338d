/*
 * The order records extender of the company mask ("Auftragsverwaltung").
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IOrderRecordsExtender : IIndexMaskPresentationExtender
    {
    }
}
