/*
 * Stand-in for the host framework's workspace manager (Torderel.Framework.PresentationModel
 * .Workspaces.IWorkspaceManager): the parts only ask for the service, which the stand-in does not
 * register.
 */
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IWorkspaceManager
    {
    }
}
