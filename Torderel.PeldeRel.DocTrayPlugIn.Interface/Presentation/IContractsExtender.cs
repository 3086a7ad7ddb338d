/*
 * The contracts extender of the company mask ("Vertragswesen").
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IContractsExtender : IIndexMaskPresentationExtender
    {
    }
}
