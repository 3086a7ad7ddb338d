/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ShellWorkspace.OnDeactivatedAttribute: the marked method
 * (object sender, WorkspaceEventArgs e) is called when a tool's main window (shell workspace) was deactivated.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    public sealed class OnDeactivatedAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Deactivated";

        public OnDeactivatedAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnDeactivatedAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
