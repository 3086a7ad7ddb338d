/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ShellWorkspace.OnCreatedAttribute: the marked method
 * (object sender, WorkspaceEventArgs e) is called when a tool's main window (shell workspace) was created.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    public sealed class OnCreatedAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Created";

        public OnCreatedAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnCreatedAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
