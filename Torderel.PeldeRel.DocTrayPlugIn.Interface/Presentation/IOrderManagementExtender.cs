/*
 * The order management extender of the company mask (system "AW": operations and projects).
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IOrderManagementExtender : IIndexMaskPresentationExtender
    {
    }
}
