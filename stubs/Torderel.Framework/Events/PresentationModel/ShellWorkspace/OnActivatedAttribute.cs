/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ShellWorkspace.OnActivatedAttribute: the marked method
 * (object sender, WorkspaceEventArgs e) is called when a tool's main window (shell workspace) was activated.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    public sealed class OnActivatedAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Activated";

        public OnActivatedAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnActivatedAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
