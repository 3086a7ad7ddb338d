/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ShellWorkspace.OnShownAttribute: the marked method
 * (object sender, WorkspaceEventArgs e) is called when a tool's main window (shell workspace) was shown.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    public sealed class OnShownAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Shown";

        public OnShownAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnShownAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
