/*
 * The presentation of the tax offices' index mask, as its view and extenders see it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IIndexMaskPresentation
    {
    }
}
