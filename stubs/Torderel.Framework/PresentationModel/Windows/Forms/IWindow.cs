/*
 * Stand-in for the mark of a view that is shown as a window of its own (Torderel.Framework
 * .PresentationModel.Windows.Forms.IWindow).
 */
namespace Torderel.Framework.PresentationModel.Windows.Forms
{
    public interface IWindow
    {
    }
}
