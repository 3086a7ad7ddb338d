/*
 * Stand-in for the host framework's workspace that shows each smart part in a window of its own
 * (Torderel.Framework.PresentationModel.Workspaces.ISdiWorkspace).
 */
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface ISdiWorkspace : IWorkspace
    {
    }
}
