/*
 * The note dialog of the microparts: subject, document number and the stamp of the last change
 * above the note text, with Save and Cancel. Save hands the text to the note-dialog state handler
 * and reports Save (DoNothing when the text is unchanged) in the work item's DialogResult state;
 * Cancel or closing the window reports Cancel.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.Microparts
{
    [SmartPart("Microparts.NoteDialogView")]
    public class NoteDialogView : UserControl
    {
        private const string DialogResultState = "Microparts.State.DialogResult";

        private readonly WorkItem workItem;
        private readonly IDmsNoteDialogStateHandler stateHandler;
        private Form shownIn;

        [InjectionConstructor]
        public NoteDialogView([ServiceDependency] WorkItem workItem, [ServiceDependency] IDmsNoteDialogStateHandler stateHandler)
        {
            this.workItem = workItem;
            this.stateHandler = stateHandler;
            Header = new Label { Name = "Header", Dock = DockStyle.Top, Height = 48 };
            NoteText = new TextBox { Name = "NoteText", Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Dock = DockStyle.Fill };
            Save = new Button { Name = "Save", Text = "Speichern" };
            Cancel = new Button { Name = "Cancel", Text = "Abbrechen" };
            Save.Click += (sender, e) => CloseWith(NoteText.Text == (stateHandler.OriginalNoteText ?? string.Empty) ? NoteDialogResult.DoNothing : NoteDialogResult.Save);
            Cancel.Click += (sender, e) => CloseWith(NoteDialogResult.Cancel);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { Cancel, Save });
            Controls.Add(NoteText);
            Controls.Add(Header);
            Controls.Add(buttons);
        }

        public Label Header { get; }

        public TextBox NoteText { get; }

        public Button Save { get; }

        public Button Cancel { get; }

        /// <summary>Each time the dialog opens, the view shows what the state handler holds then.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || ParentForm == null || ParentForm == shownIn)
                return;
            shownIn = ParentForm;
            workItem.State[DialogResultState] = (int)NoteDialogResult.Cancel;
            Header.Text = string.Format("Betreff: {0}\r\nDokument-Nr.: {1}\r\nGeändert: {2}", stateHandler.Subject, stateHandler.Number, stateHandler.ModifyStamp);
            NoteText.Text = stateHandler.OriginalNoteText ?? string.Empty;
            shownIn.AcceptButton = Save;
            shownIn.CancelButton = Cancel;
        }

        private void CloseWith(NoteDialogResult result)
        {
            if (result != NoteDialogResult.Cancel)
                stateHandler.ResultingNoteText = NoteText.Text;
            workItem.State[DialogResultState] = (int)result;
            ParentForm?.Close();
        }
    }
}
