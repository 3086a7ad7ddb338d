/*
 * Stand-in for the host framework's shell workspace (Torderel.Framework.PresentationModel
 * .Workspaces.IShellWorkspace): the main window of a tool, handed to IShellWorkItem.Run. It tells
 * when its smart part is about to close and when it was closed, hands out its window (MainWindow)
 * and the host of its actions.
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

        /// <summary>Raised before the window with its smart part closes; Cancel keeps it open.</summary>
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>Closes the main window.</summary>
        void Close();
    }
}
