/*
 * Stand-in for a view the host shows as a window (Torderel.Framework.PresentationModel.IWindow):
 * its PlatformObject is the Windows Forms control that the window workspace shows.
 */
namespace Torderel.Framework.PresentationModel
{
    public interface IWindow
    {
        object PlatformObject { get; }
    }
}
