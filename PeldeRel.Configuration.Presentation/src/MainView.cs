/*
 * The main window's content of the configuration tool: the navigation tree on the left (the deck
 * workspace deckWorkspaceItemExplorer, where the item explorer shows its pages) and the shown page
 * on the right (deckWorkspaceConfiguration), with the buttons "Speichern" (saves every opened page
 * and closes the tool) and "Beenden" (closes the tool without saving) below, which run the main
 * actions PeldeRel.Configuration.SaveSettings and File.Exit.
 */
namespace PeldeRel.Configuration.Presentation
{
    using System.Windows.Forms;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.Windows.Forms;
    using Torderel.Framework.WorkItemModel;

    [SmartPart("PeldeRel.Configuration.Presentation.MainView")]
    public class MainView : UserControl
    {
        private readonly DeckWorkspace deckWorkspaceItemExplorer = new DeckWorkspace { Name = "deckWorkspaceItemExplorer", Dock = DockStyle.Fill };
        private readonly DeckWorkspace deckWorkspaceConfiguration = new DeckWorkspace { Name = "deckWorkspaceConfiguration", Dock = DockStyle.Fill };
        private readonly Button btnSpeichern = new Button { Name = "btnSpeichern", Text = "Speichern", AutoSize = true };
        private readonly Button btnBeenden = new Button { Name = "btnBeenden", Text = "Beenden", AutoSize = true };

        public MainView()
        {
            Text = "TORDEREL DMS Konfiguration";
            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split.Panel1.Controls.Add(deckWorkspaceItemExplorer);
            split.Panel2.Controls.Add(deckWorkspaceConfiguration);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(btnBeenden);
            buttons.Controls.Add(btnSpeichern);
            Controls.Add(split);
            Controls.Add(buttons);
            Load += (sender, e) => split.SplitterDistance = 240;
            btnSpeichern.Click += (sender, e) => Run("PeldeRel.Configuration.SaveSettings");
            btnBeenden.Click += (sender, e) => Run("File.Exit");
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        private void Run(string action)
        {
            WorkItem?.Services.Get<IActionManager>()?.Execute(action);
        }
    }
}
