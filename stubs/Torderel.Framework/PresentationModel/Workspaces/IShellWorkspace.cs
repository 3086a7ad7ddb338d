/*
 * Stand-in for the host framework's shell workspace (Torderel.Framework.PresentationModel
 * .Workspaces.IShellWorkspace): the main window of a tool, handed to IShellWorkItem.Run. It tells
 * when it was closed, hands out its window (MainWindow) and the host of its actions.
 */
using System;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IShellWorkspace : IWorkspace
    {
        string Key { get; }

        ISmartPart MainWindow { get; }

        IActionSourceHost ActionSourceHost { get; }

        event EventHandler<WorkspaceEventArgs> ShellWorkspaceClosed;

        /// <summary>Closes the main window.</summary>
        void Close();
    }
}
