/*
 * The list of the stamps: the stamps of the user chosen above the list ("Kanzleiweit": the
 * office's stamps) with links to add, edit and delete a stamp and to take the stamps of the
 * archive client's settings anew. The chosen user and the selected stamp go to the work item's
 * state (StempelFilteredTo, StempelSelectedEntry), the user's stamps are read for the list
 * (StempelKanzleiListEntries); the links run the actions of the page's action context.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using PeldeRel.Configuration.Interface;
    using PeldeRel.Configuration.Interface.Business;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.Windows.Controls;

    /// <summary>
    /// Controller must be injected before the control loads, because OnLoad and every event handler
    /// reach the work item through it.
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.StempelverwaltungView")]
    public class StempelverwaltungView : UserControl
    {
        private readonly ComboBox cmbBenutzer = new ComboBox { Name = "cmbBenutzer", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ExtendedGrid grdStempel = new ExtendedGrid { Name = "grdStempel", Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

        public StempelverwaltungView()
        {
            // Docking is laid out from the last-added control back to the first, so the top combo
            // and the bottom link panel are placed before the Fill grid takes the space between
            // them.
            Controls.Add(grdStempel);
            Controls.Add(cmbBenutzer);
            Controls.Add(links);
            AddLink("lnkNeu", "Stempel anlegen", "PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiNewAction");
            AddLink("lnkBearbeiten", "Bearbeiten", "PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiEditAction");
            AddLink("lnkLoeschen", "Löschen", "PeldeRel.Configuration.Presentation.StempelverwaltungDeleteAction");
            AddLink("lnkEinlesen", "Stempel neu einlesen", "PeldeRel.Configuration.Presentation.StempelverwaltungReadNewAction");
            // Only the first selected row's bound object is stored; an empty selection, or an
            // object that is not an IStempel, stores null.
            grdStempel.SelectionChanged += (sender, e) =>
                Controller.WorkItem.State["PeldeRel.Configuration.StempelSelectedEntry"] = e.Selection.Rows.Select(row => row.BindedObject).FirstOrDefault() as IStempel;
            // A double click runs the same edit action as the Bearbeiten link.
            grdStempel.DoubleClickSelectedRow += (sender, e) => Run("PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiEditAction");
            // This also fires when OnLoad preselects a user, which stores that user and loads that
            // user's stamps.
            cmbBenutzer.SelectedIndexChanged += (sender, e) => ShowStamps(cmbBenutzer.SelectedItem as IDmsUser);
        }

        [CreateNew]
        public StempelverwaltungController Controller { get; set; }

        public ExtendedGrid Grid => grdStempel;

        public ComboBox Benutzer => cmbBenutzer;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            grdStempel.OwnerWorkItem = Controller.WorkItem;
            grdStempel.DataSource = Controller.StempelListEntries;
            // FormatGrid works on the columns the grid already has, so it runs after the data
            // source is set; without a grid presentation service the grid stays unformatted.
            Controller.WorkItem.Services.Get<IGridPresentation>()?.FormatGrid(grdStempel, typeof(IStempel));
            // Users with Id 0 are left out of the choice.
            var users = Controller.WorkItem.Services.Get<IDmsDataManger>().GetDmsUsers(true).Where(user => user.Id != 0).ToArray();
            cmbBenutzer.Items.AddRange(users.Cast<object>().ToArray());
            cmbBenutzer.DisplayMember = "Langname";
            // Preselects the user whose Id equals FilteredTo's; with no FilteredTo, -1 is
            // compared, so no user is preselected unless one has that Id.
            cmbBenutzer.SelectedItem = users.FirstOrDefault(user => user.Id == (Controller.FilteredTo?.Id ?? -1));
        }

        private void ShowStamps(IDmsUser user)
        {
            // A null user changes no state.
            if (user == null)
                return;
            // The chosen user and that user's stamps are written together, so the filter and the
            // listed stamps stay in step.
            Controller.WorkItem.State["PeldeRel.Configuration.StempelFilteredTo"] = user;
            Controller.WorkItem.State["PeldeRel.Configuration.StempelKanzleiListEntries"] = Controller.WorkItem.Services.Get<IDmsDataManger>().GetStempel(user.Id);
        }

        private void AddLink(string name, string text, string action)
        {
            // Each link keeps its own action name in its click handler, and the flow panel shows
            // the links in the order AddLink is called.
            var link = new ExtendedLinkLabel { Name = name, Text = text, AutoSize = true };
            link.LinkClicked += (sender, e) => Run(action);
            links.Controls.Add(link);
        }

        private void Run(string action)
        {
            // The action is looked up by name each time a link or a double click runs it.
            Controller.WorkItem.Services.Get<IActionManager>().Execute(action);
        }
    }
}
