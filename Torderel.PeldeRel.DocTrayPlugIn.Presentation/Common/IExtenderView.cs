/*
 * The view of an extender of a mask: the mask's view binds it to its extender.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common
{
    public interface IExtenderView
    {
        void Bind(object extender);
    }
}
