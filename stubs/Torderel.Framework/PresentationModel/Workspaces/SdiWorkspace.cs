/*
 * Stand-in for the host framework's single-document workspace (Torderel.Framework
 * .PresentationModel.Workspaces.SdiWorkspace): each smart part in a window of its own, as the window
 * workspace shows it.
 */
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class SdiWorkspace : WindowWorkspace
    {
    }
}
