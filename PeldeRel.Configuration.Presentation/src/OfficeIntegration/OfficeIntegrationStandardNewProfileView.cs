/*
 * The dialog for the name of a new (or copied) office integration profile: the name proposed by
 * the work item (state OfficeIntegrationNewProfileName), which every change writes back there, and
 * the buttons "OK" and "Abbrechen", which run the dialog's save and close actions.
 */
namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    using System;
    using System.Windows.Forms;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    [SmartPart("PeldeRel.Configuration.Presentation.OfficeIntegrationStandardNewProfileView")]
    public class OfficeIntegrationStandardNewProfileView : UserControl
    {
        /// <summary>
        /// State key that the dialog shares with its work item: OnLoad reads the proposed profile
        /// name from it, and every text change writes the current name back to it.
        /// </summary>
        private const string NameKey = "PeldeRel.Configuration.OfficeIntegrationNewProfileName";

        private readonly TextBox txtName = new TextBox { Name = "txtName", Width = 300 };
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "OK" };
        private readonly Button btnAbbrechen = new Button { Name = "btnAbbrechen", Text = "Abbrechen" };

        public OfficeIntegrationStandardNewProfileView()
        {
            Text = "Neues Profil";
            Size = new System.Drawing.Size(340, 110);
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            layout.Controls.Add(new Label { Text = "Name des Profils:", AutoSize = true });
            layout.Controls.Add(txtName);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnAbbrechen);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            // WorkItem is still unset while the constructor runs, so this handler and the two
            // click handlers only dereference it when they fire. When OnLoad changes the text,
            // this handler also writes the loaded value back to the state.
            txtName.TextChanged += (sender, e) => WorkItem.State[NameKey] = txtName.Text;
            // The OK button does not check the name; it runs the save action by its registered id
            // through the work item's action manager.
            btnOk.Click += (sender, e) => WorkItem.Services.Get<IActionManager>().Execute("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileSaveAction");
            btnAbbrechen.Click += (sender, e) => WorkItem.Services.Get<IActionManager>().Execute("PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileCloseAction");
        }

        /// <summary>
        /// Injected from outside after construction. OnLoad and all three handlers use it, so it
        /// must be set before the control loads or any event fires.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Returns the same TextBox instance the dialog edits, not a copy.
        /// </summary>
        public TextBox ProfileName => txtName;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // If the state has no entry, or holds a value that is not a string, the box starts
            // empty instead of failing.
            txtName.Text = WorkItem.State[NameKey] as string ?? string.Empty;
        }
    }
}
