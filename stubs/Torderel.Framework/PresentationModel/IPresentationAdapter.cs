/*
 * Stand-in for an adapter that binds a presentation to a target (Torderel.Framework
 * .PresentationModel.IPresentationAdapter).
 */
namespace Torderel.Framework.PresentationModel
{
    public interface IPresentationAdapter
    {
    }
}
