/*
 * The personnel extender of the company mask ("Personalwesen").
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IHumanResourcesExtender : IIndexMaskPresentationExtender
    {
    }
}
