/*
 * The index mask of the chambers and associations: the fields of the mask's presentation that its
 * provider puts into the State (PeldeRel.Dokumentekorb.Presentation.StateKey
 * .AssociationMaskPresentation), bound again whenever the provider puts a new one there, arranged
 * as the mask configuration of the association archive (ProgramPart.AssociationArchive) says, and
 * below them the views of the mask's active extenders.
 */
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Association
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Association.IndexMask")]
    public class AssociationIndexMaskView : UserControl
    {
        private const string PresentationKey = "PeldeRel.Dokumentekorb.Presentation.StateKey.AssociationMaskPresentation";
        /// <summary>
        /// The work item is kept for three uses: reading the presentation from its State, getting
        /// the mask configuration service, and creating the extender views in its Items.
        /// </summary>
        private readonly WorkItem workItem;
        private readonly MaskForm form = new MaskForm { Name = "panelIndexData" };
        /// <summary>
        /// The extenders panel is added to the form as its last child, so the extender views sit
        /// below the index fields and scroll with them.
        /// </summary>
        private readonly FlowLayoutPanel extenders = new FlowLayoutPanel { Name = "panelExtenders", AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };

        public AssociationIndexMaskView([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
            Name = "AssociationIndexMaskView";
            // The choice lists the presentation's Clients, shows each entry's Description and
            // writes the chosen entry's Number to SelectedClientNumber. The other choices follow
            // the same pattern with their own list, display, value and selected properties.
            form.AddChoice("panelClient", "Mandant", "Clients", "Description", "Number", "SelectedClientNumber");
            form.AddChoice("panelArea", "Bereich", "Bereich", "Description_Dms", "ID", "SelectedBereich");
            form.AddChoice("panelFolder", "Ordner", "Ordner", "Description", "ID", "SelectedOrdner");
            form.AddChoice("panelRegister", "Register", "Register", "Description", "ID", "SelectedRegister");
            form.AddText("panelTopic", "Betreff", "Topic");
            form.AddDate("panelDocumentDate", "Dokumentdatum", "DocumentDate");
            form.AddChoice("panelDocumentStatus", "Status", "DocumentStatus", "Description", "ID", "SelectedDocumentStatus");
            form.AddChoice("panelReferenceNumber", "Aktenzeichen", "ReferenceNumbers", "ReferenceNumber", "ReferenceNumber", "SelectedReferenceNumber");
            form.AddChoice("panelOccasion", "Ereignis", "Occasions", "Description", "ID", "SelectedOccasion");
            form.AddChoice("panelCourseOfLecture", "Lehrgang", "CoursesOfLecture", "Description", "ID", "SelectedCourseOfLecture");
            form.AddChoice("panelPerson", "Person", "Persons", "Description", "ID", "SelectedPerson");
            form.AddChoice("panelPriority", "Priorität", "Priorities", "Description", "ID", "SelectedPriority");
            form.AddChoice("panelPlaceOfFinding", "Fundstelle", "PlacesOfFinding", "Description", "ID", "SelectedPlaceOfFinding");
            form.AddChoice("panelAuthor", "Autor", "DmsAuthors", "Longname", "ID", "SelectedDmsAuthor");
            form.AddChoice("panelResponsibleUser", "Erledigung durch", "DmsUsers", "Longname", "ID", "SelectedDmsUser");
            form.AddText("panelNoticeUsers", "Zur Kenntnis", "SelectedNoticeUsersAsString");
            form.AddDate("panelReminderDate", "Wiedervorlage", "ReminderDate");
            form.AddText("panelNote", "Notiz", "Note", true);
            form.Controls.Add(extenders);
            Controls.Add(form);
            // If the State holds no presentation yet, or a value of another type, "as" gives null
            // and the mask starts empty with no extender views.
            Bind(workItem.State[PresentationKey] as IAssociationMaskPresentation);
        }

        [StateChanged(PresentationKey)]
        public void OnPresentationChanged(object sender, StateChangedEventArgs e)
        {
            Bind(e.NewValue as IAssociationMaskPresentation);
        }

        private void Bind(IAssociationMaskPresentation presentation)
        {
            // The form is rebound first, so the previous presentation is let go even when the new
            // one is null.
            form.Bind(presentation);
            // The list is copied because disposing a view removes it from extenders.Controls
            // during the loop. Every bind drops all old views, even for the same presentation;
            // ExtenderView's Dispose also unbinds its extender.
            foreach (Control view in extenders.Controls.Cast<Control>().ToList())
                view.Dispose();
            if (presentation == null)
                return;
            // The configuration is looked up on each bind with the presentation's own key, so a
            // new presentation can bring a different layout.
            var configuration = workItem.Services.Get<IMaskConfigurationManager>(true);
            form.ApplyConfiguration(configuration.GetConfiguration("ProgramPart.AssociationArchive", presentation.IndexDataFormConfigurationKey));
            // ApplyConfiguration moves each configured panel to the end in position order, which
            // can leave the extenders panel above them; this line puts it back as the last child.
            form.Controls.SetChildIndex(extenders, form.Controls.Count - 1);
            // Inactive extenders and those without a view type get no view. The views are stacked
            // in the order of presentation.Extenders.
            foreach (IIndexMaskPresentationExtender extender in presentation.Extenders.OfType<IIndexMaskPresentationExtender>().Where(extender => extender.IsActive && extender.SmartPartType != null))
            {
                // The view is built through the work item rather than with new, because extender
                // views take [ServiceDependency] constructor parameters, as InboundOutboundView
                // does.
                var view = (Control)workItem.Items.AddNew(extender.SmartPartType);
                (view as IExtenderView)?.Bind(extender);
                extenders.Controls.Add(view);
            }
        }
    }
}
