/*
 * The extender of the chambers' and associations' mask with the dates a document was received and
 * sent, their checks and the read-only mark.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IInboundOutboundDataExtender : IIndexMaskPresentationExtender
    {
    }
}
