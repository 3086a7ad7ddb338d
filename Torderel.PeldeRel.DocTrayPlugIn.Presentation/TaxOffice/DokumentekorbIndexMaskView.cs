/*
 * The index mask of the tax offices: the fields of the mask's presentation that its provider puts
 * into the State (PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation), bound again
 * whenever the provider puts a new one there, arranged as the mask configuration of the archive
 * data (DocumentBasketArchiveData) says, with the months of assessment and whether a follow-up
 * task is linked to the filed document; below them the commands on the chosen tax client: create
 * or change it in the client editor, have its data checked by the master-data system (VGS) later
 * or at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.TaxOffice
{
    /// <summary>
    /// One MaskForm holds every field and the command panel; binding swaps the presentation behind
    /// both the fields and the buttons.
    /// </summary>
    [SmartPart("PeldeRel.Dokumentekorb.Presentation.DokumentekorbIndexMaskView")]
    public class DokumentekorbIndexMaskView : UserControl
    {
        /// <summary>
        /// The same key serves for reading the State in the constructor and for subscribing through
        /// the StateChanged attribute.
        /// </summary>
        private const string PresentationKey = "PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation";
        /// <summary>
        /// Kept so that each Bind can fetch IMaskConfigurationManager from the work item's
        /// services.
        /// </summary>
        private readonly WorkItem workItem;
        private readonly MaskForm form = new MaskForm { Name = "panelIndexData" };
        /// <summary>
        /// The currently bound presentation; it is null when none is bound, and the command buttons
        /// check it before running.
        /// </summary>
        private IIndexMaskPresentation presentation;

        public DokumentekorbIndexMaskView([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
            Name = "DokumentekorbIndexMaskView";
            form.AddText("panelIndexDataType", "Ablage in", "SelectedIndexDataType");
            form.AddChoice("panelClient", "Mandant", "Clients", "Name", "Number", "SelectedClientNumber");
            form.AddChoice("panelLawfile", "Akte", "Lawfiles", "Name", "ID", "SelectedLawfile");
            form.AddChoice("panelAssignment", "Auftrag", "Assignments", "Name", "YearOfAssignmentAndNumber", "SelectedAssignment");
            form.AddChoice("panelArea", "Bereich", "Bereich", "Description_Dms", "ID", "SelectedBereich");
            form.AddChoice("panelFolder", "Ordner", "Ordner", "Description", "ID", "SelectedOrdner");
            form.AddChoice("panelRegister", "Register", "Register", "Description", "ID", "SelectedRegister");
            form.AddChoice("panelDocumentStatus", "Status", "DocumentStatus", "Description", "ID", "SelectedDocumentStatus");
            form.AddChoice("panelTopicRules", "Betreff-Knigge", "TopicRules", "Description", "ID", "SelectedTopicRule");
            form.AddText("panelTopic", "Betreff", "Topic");
            form.AddText("panelYearOfAssessment", "Veranlagungsjahre", "SelectedYearOfAssessmentList");
            form.AddDate("panelDocumentDate", "Dokumentdatum", "DocumentDate");
            form.AddChoice("panelEmployee", "Mitarbeiter", "Employees", "Name", "Number", "SelectedEmployee");
            form.AddChoice("panelWorker", "Personal", "Workers", "Description", "SysRowId", "SelectedWorker");
            form.AddChoice("panelBelegStatus", "Belegstatus", "BelegStatus", "Description", "ID", "SelectedBelegStatus");
            form.AddText("panelNoticeEmployees", "Zur Kenntnis", "SelectedNoticeEmployeesAsString");
            form.AddChoice("panelMonthOfAssessment", "Veranlagungsmonat", "MonthOfAssessment", "Description", "Month", "SelectedMonthOfAssessment");
            form.AddText("panelNote", "Notiz", "Note", true);
            form.AddCheck("panelCreateTaskLinks", "Aufgabe anlegen und verknüpfen", "CreateTaskLinks");
            // Added to the form after all the fields, so the commands follow the fields in the
            // form's controls.
            var commands = new FlowLayoutPanel { Name = "panelTaxClientCommands", AutoSize = true };
            // The lambdas read the presentation field when clicked, not when created, so they act
            // on whichever presentation was bound last.
            AddCommand(commands, "CreateNewTaxClientEditHost", "Mandant anlegen", () => presentation.CreateNewTaxClientEditHost());
            AddCommand(commands, "ChangeTaxClientEditHost", "Mandant ändern", () => presentation.ChangeTaxClientEditHost(SelectedClient()));
            AddCommand(commands, "ChangeTaxClientLater", "VGS: später prüfen", () => presentation.ChangeTaxClientLater(SelectedClient(), false));
            AddCommand(commands, "ChangeTaxClientImmediatelly", "VGS: sofort prüfen", () => presentation.ChangeTaxClientImmediatelly(SelectedClient(), false));
            form.Controls.Add(commands);
            Controls.Add(form);
            // The as-cast makes any State value that is not an IIndexMaskPresentation count as
            // null, leaving the form unbound.
            Bind(workItem.State[PresentationKey] as IIndexMaskPresentation);
        }

        [StateChanged(PresentationKey)]
        public void OnPresentationChanged(object sender, StateChangedEventArgs e)
        {
            Bind(e.NewValue as IIndexMaskPresentation);
        }

        private void Bind(IIndexMaskPresentation presentation)
        {
            // Stored before the form is bound; for null, form.Bind(null) unbinds the fields and
            // the commands are blocked.
            this.presentation = presentation;
            form.Bind(presentation);
            if (presentation == null)
                return;
            var configuration = workItem.Services.Get<IMaskConfigurationManager>(true);
            // The configuration is fetched on every bind from the DocumentBasketArchiveData
            // section by the presentation's own key, so a new presentation with another key gets
            // its own layout.
            form.ApplyConfiguration(configuration.GetConfiguration("DocumentBasketArchiveData", presentation.IndexDataFormConfigurationKey));
        }

        /// <summary>The Guid of the chosen tax client (none: Guid.Empty).</summary>
        private Guid SelectedClient()
        {
            // Takes the ID of the first client whose Number equals the selected number; with
            // clients "100" and "200" and "200" selected, this returns the second client's ID.
            return presentation.Clients.Where(client => client.Number == presentation.SelectedClientNumber).Select(client => client.ID).FirstOrDefault();
        }

        private void AddCommand(FlowLayoutPanel commands, string name, string text, Action command)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += (sender, e) =>
            {
                // Clicks do nothing while no presentation is bound, which also keeps
                // SelectedClient from reading a null presentation.
                if (presentation != null)
                    command();
            };
            // Buttons are added in call order, so the flow panel shows create, change, check
            // later, check at once.
            commands.Controls.Add(button);
        }
    }
}
