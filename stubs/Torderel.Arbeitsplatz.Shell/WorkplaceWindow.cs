/*
 * The main window of the workplace stand-in, as the shell opens it for the entry points of the
 * plug-ins: the navigation panels of the entries on the left (when an entry has one), the views that work items show in
 * the main window (the shell workspace) as its tabs in the middle, and the docked tool windows of
 * the dock bar on the right. Once shown it announces that the workplace is initialized; when it
 * closes, that the application closes (before the shell workspace's own closing topics).
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.Core.Business;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Arbeitsplatz.Shell
{
    public sealed class WorkplaceWindow : ShellWorkspace
    {
        public const string InitializedTopic = "topic://Torderel.Arbeitsplatz/Application/Initialized";
        public const string BeforeApplicationClosingTopic = "topic://Torderel.Arbeitsplatz/BeforeApplicationClosing";

        private readonly WorkItem rootWorkItem;
        private readonly DockBarManager dockBar;

        public WorkplaceWindow(WorkItem rootWorkItem, DockBarManager dockBar)
            : base("Torderel.Arbeitsplatz", rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
            this.dockBar = dockBar;
            ClientSize = new System.Drawing.Size(1100, 650);
            Tabs.Dock = DockStyle.Fill;
            Navigation.Dock = DockStyle.Left;
            Navigation.Width = 240;
            Navigation.Visible = false;
            Docked.Dock = DockStyle.Right;
            Docked.Width = 380;
            Docked.Visible = false;
            Controls.Add(Tabs);
            Controls.Add(Navigation);
            Controls.Add(Docked);
            if (dockBar != null)
            {
                dockBar.Group.Changed += (sender, e) => ShowDockedWindows();
                ShowDockedWindows();
            }
        }

        /// <summary>The navigation panels of the entry points.</summary>
        public Panel Navigation { get; } = new Panel();

        /// <summary>The tabs of the views shown in the main window.</summary>
        public TabControl Tabs { get; } = new TabControl();

        /// <summary>The tool windows docked in the dock bar, one tab each.</summary>
        public TabControl Docked { get; } = new TabControl();

        public void AddNavigation(Control panel)
        {
            panel.Dock = DockStyle.Fill;
            Navigation.Controls.Add(panel);
            Navigation.Visible = true;
        }

        /// <summary>Shows the view in a tab of its own, titled as the info (else the view) says.</summary>
        public override void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = ControlOf(smartPart);
            TabPage page = Tabs.TabPages.Cast<TabPage>().FirstOrDefault(tab => tab.Controls.Contains(control));
            if (page == null)
            {
                page = new TabPage();
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                Tabs.TabPages.Add(page);
            }
            page.Text = string.IsNullOrEmpty(smartPartInfo?.Title) ? control.Text : smartPartInfo.Title;
            Tabs.SelectedTab = page;
        }

        public override void Close(object smartPart)
        {
            Control control = ControlOf(smartPart);
            TabPage page = Tabs.TabPages.Cast<TabPage>().FirstOrDefault(tab => tab.Controls.Contains(control));
            if (page != null)
            {
                page.Controls.Remove(control);
                Tabs.TabPages.Remove(page);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            rootWorkItem.PublishEvent(InitializedTopic, this, EventArgs.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            rootWorkItem.PublishEvent(BeforeApplicationClosingTopic, this, EventArgs.Empty);
            base.OnFormClosing(e);
        }

        private static Control ControlOf(object smartPart)
        {
            return (smartPart as ISmartPart)?.PlatformObject as Control ?? (Control)smartPart;
        }

        private void ShowDockedWindows()
        {
            Docked.TabPages.Clear();
            foreach (var window in dockBar.Group.Windows)
            {
                var page = new TabPage(window.Key.Substring(window.Key.LastIndexOf('.') + 1));
                window.Control.Dock = DockStyle.Fill;
                page.Controls.Add(window.Control);
                Docked.TabPages.Add(page);
            }
            Docked.Visible = Docked.TabPages.Count > 0;
        }
    }
}
