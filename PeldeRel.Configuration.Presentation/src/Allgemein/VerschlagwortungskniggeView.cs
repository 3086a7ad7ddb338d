/*
 * The list of the subject rules ("Verschlagwortungs-Knigge"): a grid of the rules (in the
 * business-office shape when the installation is one) with links to add, edit, copy and delete the
 * selected rules and to check all rules. The selected rows go to the work item's state
 * (BeschreibungSelectedRow), where its actions read them; the links run the actions of the page's
 * action context.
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

    [SmartPart("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeView")]
    public class VerschlagwortungskniggeView : UserControl
    {
        private readonly ExtendedGrid grdKnigge = new ExtendedGrid { Name = "grdKnigge", Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

        public VerschlagwortungskniggeView()
        {
            Controls.Add(grdKnigge);
            Controls.Add(links);
            AddLink("lnkNeu", "Beschreibung anlegen", "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditAction");
            AddLink("lnkBearbeiten", "Bearbeiten", "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeEditRowAction");
            AddLink("lnkKopieren", "Kopieren", "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCopyAction");
            AddLink("lnkLoeschen", "Löschen", "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeDeleteAction");
            AddLink("lnkPruefen", "Prüfung starten", "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeRunCheck");
            grdKnigge.SelectionChanged += (sender, e) =>
                Controller.WorkItem.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] = e.Selection.Rows.ToList();
            grdKnigge.DoubleClickSelectedRow += (sender, e) => Run("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeEditRowAction");
        }

        [CreateNew]
        public VerschlagwortungskniggeController Controller { get; set; }

        public ExtendedGrid Grid => grdKnigge;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            bool bo = Controller.WorkItem.Services.Get<IDmsDataManger>().IsBo();
            grdKnigge.OwnerWorkItem = Controller.WorkItem;
            grdKnigge.DataSource = bo ? (object)Controller.BoBeschreibungData : Controller.BeschreibungData;
            Controller.WorkItem.Services.Get<IGridPresentation>()?.FormatGrid(grdKnigge, bo ? typeof(IBoBetreff) : typeof(IBetreff));
        }

        private void AddLink(string name, string text, string action)
        {
            var link = new ExtendedLinkLabel { Name = name, Text = text, AutoSize = true };
            link.LinkClicked += (sender, e) => Run(action);
            links.Controls.Add(link);
        }

        private void Run(string action)
        {
            Controller.WorkItem.Services.Get<IActionManager>().Execute(action);
        }
    }
}
