/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ShellWorkspace.OnClosedAttribute: the marked method
 * (object sender, WorkspaceEventArgs e) is called when a tool's main window (shell workspace) was closed.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    public sealed class OnClosedAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Closed";

        public OnClosedAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnClosedAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
