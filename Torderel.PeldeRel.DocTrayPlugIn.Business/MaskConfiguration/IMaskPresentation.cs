/*
 * What the mask configuration gives the configuration page for a mask part.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IMaskPresentation
    {
        IConfigurableMaskPart MaskPart { get; }
    }
}
