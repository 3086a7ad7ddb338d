/*
 * Stand-in for the host framework's subscription mark Torderel.Framework.Events.PresentationModel.ShellWorkspace.OnClosingAttribute: the marked method
 * (object sender, WorkspaceCancelEventArgs e) is called when a tool's main window (shell workspace) is about to close; setting e.Cancel keeps it open.
 */
using Torderel.Framework.EventModel;

namespace Torderel.Framework.Events.PresentationModel.ShellWorkspace
{
    public sealed class OnClosingAttribute : EventSubscriptionAttribute
    {
        public const string EventTopic = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Closing";

        public OnClosingAttribute()
            : base(EventTopic, ThreadOption.UserInterface)
        {
        }

        public OnClosingAttribute(ThreadOption threadOption)
            : base(EventTopic, threadOption)
        {
        }
    }
}
