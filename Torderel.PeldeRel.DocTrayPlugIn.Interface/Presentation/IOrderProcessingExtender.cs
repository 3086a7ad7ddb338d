/*
 * The order processing extender of the company mask (system "AB": order files).
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IOrderProcessingExtender : IIndexMaskPresentationExtender
    {
    }
}
