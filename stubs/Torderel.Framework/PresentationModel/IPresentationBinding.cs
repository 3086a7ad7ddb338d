/*
 * Stand-in for a binding of a presentation's property to a target (Torderel.Framework
 * .PresentationModel.IPresentationBinding).
 */
namespace Torderel.Framework.PresentationModel
{
    public interface IPresentationBinding
    {
    }
}
