/*
 * Stand-in for the host framework's shell workspace (Torderel.Framework.PresentationModel
 * .Workspaces.IShellWorkspace): the main window of a tool, handed to IShellWorkItem.Run.
 */
namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IShellWorkspace : IWorkspace
    {
        string Key { get; }

        /// <summary>Closes the main window.</summary>
        void Close();
    }
}
