/*
 * The index mask of the companies: the fields of the mask's presentation that its provider puts
 * into the State (PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation), bound again
 * whenever the provider puts a new one there or a new list of business partners (StateKey
 * .BusinessPartnerBinding), arranged as the mask configuration of the company
 * archive (ProgramPart.CompanyArchive) says, and below them the views of the mask's active
 * extenders, which follow the extenders that the filing plan chosen shows (VisibleExtenders).
 * "Suchen" beside the business partner browses for a partner of the company.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Company.IndexMask")]
    public class CompanyIndexMaskView : UserControl
    {
        private const string PresentationKey = "PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation";
        private const string BusinessPartnerKey = "PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding";
        private readonly WorkItem workItem;
        /// <summary>
        /// The business partner choice is kept so that a new list under BusinessPartnerKey can
        /// replace its data source directly.
        /// </summary>
        private readonly ComboBox businessPartners;
        /// <summary>
        /// The current presentation is needed to unhook its PropertyChanged on rebind, for the
        /// browse button, and for ShowExtenders.
        /// </summary>
        private ICompanyMaskPresentation presentation;
        private readonly MaskForm form = new MaskForm { Name = "panelIndexData" };
        private readonly FlowLayoutPanel extenders = new FlowLayoutPanel { Name = "panelExtenders", AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        /// <summary>
        /// Each extender is mapped to its view, so a change of VisibleExtenders keeps the existing
        /// views and only adds or removes the ones that changed.
        /// </summary>
        private readonly Dictionary<IIndexMaskPresentationExtender, Control> views = new Dictionary<IIndexMaskPresentationExtender, Control>();

        public CompanyIndexMaskView([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
            Name = "CompanyIndexMaskView";
            form.AddChoice("panelCompany", "Unternehmen", "Companies", "Description", "Number", "SelectedCompany");
            form.AddChoice("panelBusinessPartnerType", "Geschäftspartnertyp", "BusinessPartnerTypes", "Description", "ID", "SelectedBusinessPartnerType");
            businessPartners = form.AddChoice("panelBusinessPartner", "Geschäftspartner", "BusinessPartners", "Description", "ID", "SelectedBusinessPartner");
            // AddChoice returns the combo box, and its Parent is the field panel built by
            // AddField, so the button lands on the same row right after the choice.
            var browse = new Button { Name = "SelectBusinessPartnerByBrowsing", Text = "Suchen", AutoSize = true };
            // With no presentation bound, clicking the button does nothing.
            browse.Click += (sender, e) => presentation?.SelectBusinessPartnerByBrowsing();
            businessPartners.Parent.Controls.Add(browse);
            form.AddChoice("panelArea", "Bereich", "Bereich", "Description_Dms", "ID", "SelectedBereich");
            form.AddChoice("panelFolder", "Ordner", "Ordner", "Description", "ID", "SelectedOrdner");
            form.AddChoice("panelRegister", "Register", "Register", "Description", "ID", "SelectedRegister");
            form.AddText("panelTopic", "Betreff", "Topic");
            form.AddDate("panelDocumentInboundDate", "Posteingang", "DocumentInboundDate");
            form.AddDate("panelDocumentOutboundDate", "Postausgang", "DocumentOutboundDate");
            form.AddChoice("panelDocumentStatus", "Status", "DocumentStatus", "Description", "ID", "SelectedDocumentStatus");
            form.AddChoice("panelResponsibleUser", "Erledigung durch", "DmsUsers", "Longname", "ID", "SelectedDmsUser");
            form.AddText("panelNoticeUsers", "Zur Kenntnis", "SelectedNoticeUsersAsString");
            form.AddDate("panelReminderDate", "Wiedervorlage", "ReminderDate");
            form.AddText("panelNote", "Notiz", "Note", true);
            form.Controls.Add(extenders);
            Controls.Add(form);
            Bind(workItem.State[PresentationKey] as ICompanyMaskPresentation);
        }

        [StateChanged(PresentationKey)]
        public void OnPresentationChanged(object sender, StateChangedEventArgs e)
        {
            Bind(e.NewValue as ICompanyMaskPresentation);
        }

        [StateChanged(BusinessPartnerKey)]
        public void OnBusinessPartnersChanged(object sender, StateChangedEventArgs e)
        {
            // Only the list is replaced; the SelectedValue binding stays. The next Bind sets the
            // list from the presentation's BusinessPartners again, until this key changes once
            // more.
            businessPartners.DataSource = e.NewValue;
        }

        private void Bind(ICompanyMaskPresentation presentation)
        {
            // The old presentation is unhooked before the switch. This stops its VisibleExtenders
            // changes from rearranging this mask, and rebinding the same presentation does not
            // subscribe it twice.
            if (this.presentation != null)
                this.presentation.PropertyChanged -= OnPresentationPropertyChanged;
            this.presentation = presentation;
            form.Bind(presentation);
            // ShowExtenders runs before the null check, so binding null disposes every extender
            // view.
            ShowExtenders();
            if (presentation == null)
                return;
            var configuration = workItem.Services.Get<IMaskConfigurationManager>(true);
            form.ApplyConfiguration(configuration.GetConfiguration("ProgramPart.CompanyArchive", presentation.IndexDataFormConfigurationKey));
            // The extenders panel is put back as the last child, because ApplyConfiguration may
            // have moved configured panels after it.
            form.Controls.SetChildIndex(extenders, form.Controls.Count - 1);
            // The presentation is subscribed only after the fields and views are in place.
            presentation.PropertyChanged += OnPresentationPropertyChanged;
        }

        private void OnPresentationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only VisibleExtenders is handled here; the fields follow their own properties
            // through MaskForm's handler.
            if (e.PropertyName == "VisibleExtenders")
                ShowExtenders();
        }

        /// <summary>Shows a view for each active extender with one, in the extenders' order, and drops the others.</summary>
        private void ShowExtenders()
        {
            // With no presentation the list is empty, so the loop below drops every view.
            var active = presentation?.Extenders.OfType<IIndexMaskPresentationExtender>().Where(extender => extender.IsActive && extender.SmartPartType != null).ToList()
                         ?? new List<IIndexMaskPresentationExtender>();
            // The keys are copied because the loop removes entries from views. Each dropped view
            // is taken out of the work item's Items as well as disposed.
            foreach (IIndexMaskPresentationExtender extender in views.Keys.Except(active).ToList())
            {
                workItem.Items.Remove(views[extender]);
                views[extender].Dispose();
                views.Remove(extender);
            }
            // The Where clause checks views as it goes, so if the same extender appears twice in
            // active, it gets only one view.
            foreach (IIndexMaskPresentationExtender extender in active.Where(extender => !views.ContainsKey(extender)))
            {
                var view = (Control)workItem.Items.AddNew(extender.SmartPartType);
                extenders.Controls.Add(view);
                (view as IExtenderView)?.Bind(extender);
                views[extender] = view;
            }
            // Example: the panel holds A and C, and active becomes [A, D, C]. D is appended,
            // giving A, C, D, and this loop sets A to 0, D to 1 and C to 2, which yields A, D, C.
            for (int i = 0; i < active.Count; i++)
                extenders.Controls.SetChildIndex(views[active[i]], i);
        }
    }
}
