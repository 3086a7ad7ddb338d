/*
 * The articles extender of the company mask ("Artikel").
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IProductsExtender : IIndexMaskPresentationExtender
    {
    }
}
