/*
 * The invoice approval extender of the company mask: the approval steps of the active process.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IControlProcessExtender : IIndexMaskPresentationExtender
    {
    }
}
