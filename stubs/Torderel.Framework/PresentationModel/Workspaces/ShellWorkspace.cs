/*
 * The host stand-in's shell workspace: the main window of the shell program, which shows the
 * smart parts of the tool it runs one above the other, filling the window. Given the root work
 * item, it fires the shell workspace topics (SmartPartClosing first tells of the smart part shown
 * last) (Created when its window is made, Shown, Activated,
 * Deactivated, Closing, Closed) to the subscribers of the host.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class ShellWorkspace : Form, IShellWorkspace
    {
        public const string TopicPrefix = "topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/";

        private readonly WorkItem rootWorkItem;

        public ShellWorkspace(string key)
            : this(key, null)
        {
        }

        public ShellWorkspace(string key, WorkItem rootWorkItem)
        {
            Key = key;
            Text = key;
            ClientSize = new System.Drawing.Size(800, 600);
            this.rootWorkItem = rootWorkItem;
            MainWindow = new SmartPart(key, this);
        }

        public string Key { get; }

        public ISmartPart MainWindow { get; }

        public IActionSourceHost ActionSourceHost { get; } = new ActionSourceHost();

        public event EventHandler<WorkspaceEventArgs> ShellWorkspaceClosed;

        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>The control of the smart part shown last, or null.</summary>
        protected Control CurrentSmartPart { get; private set; }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public virtual void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = WindowWorkspace.ControlOf(smartPart);
            if (!Controls.Contains(control))
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
            if (!string.IsNullOrEmpty(smartPartInfo?.Title))
                Text = smartPartInfo.Title;
            control.BringToFront();
            CurrentSmartPart = control;
        }

        public void Activate(object smartPart)
        {
            WindowWorkspace.ControlOf(smartPart).BringToFront();
            Activate();
        }

        public virtual void Close(object smartPart)
        {
            Controls.Remove(WindowWorkspace.ControlOf(smartPart));
        }

        public object ActiveSmartPart => Controls.Count > 0 ? Controls[0] : null;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Publish("Created", new WorkspaceEventArgs(this));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Publish("Shown", new WorkspaceEventArgs(this));
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Publish("Activated", new WorkspaceEventArgs(this));
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Publish("Deactivated", new WorkspaceEventArgs(this));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (CurrentSmartPart != null && SmartPartClosing != null)
            {
                var closing = new WorkspaceCancelEventArgs(this, CurrentSmartPart);
                SmartPartClosing(this, closing);
                e.Cancel |= closing.Cancel;
            }
            var args = new WorkspaceCancelEventArgs(this);
            Publish("Closing", args);
            e.Cancel |= args.Cancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            var args = new WorkspaceEventArgs(this);
            ShellWorkspaceClosed?.Invoke(this, args);
            Publish("Closed", args);
        }

        private void Publish(string name, EventArgs args)
        {
            rootWorkItem?.PublishEvent(TopicPrefix + name, this, args);
        }
    }
}
