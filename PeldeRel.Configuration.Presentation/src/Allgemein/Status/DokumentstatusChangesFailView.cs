/*
 * Fills the failure dialog from its controller and prints the same content page by page. OnLoad
 * fills the header placeholders, turns each controller error into a grid row whose Ursache text
 * names cause and remedy, groups the grid by that text, and keeps a raw copy of the errors for
 * printing. BtnDruckenClick resets the page counter and starts printing, after which PrintPage is
 * called once per page. The first page rebuilds four per-cause queues from the raw copy, and each
 * printed line is removed from its queue, so the next call continues where the previous page
 * stopped. The help button opens a help link only when the help file exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    [SmartPart("PeldeRel.Configuration.Presentation.DokumentstatusChangesFailView")]
    public partial class DokumentstatusChangesFailView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Sits between the reformatted row list and grdGruende; OnLoad makes it the grid's data
        /// source.
        /// </summary>
        private readonly BindingSource bindingSourceGruende = new BindingSource();
        /// <summary>
        /// Raw copy of the controller's errors taken at the end of OnLoad. PrintPage reads DokuNr,
        /// Info and Error from it, not from the reformatted grid rows.
        /// </summary>
        private IList<IReturnFailChanges> list = new List<IReturnFailChanges>();
        /// <summary>
        /// These four lists are per-page snapshots of the matching clone queues. PrintPage
        /// enumerates a snapshot while removing items from the clone, because removing from the
        /// list being enumerated by foreach would throw.
        /// </summary>
        private IList<string> aclList = new List<string>();
        private IList<string> checkedOutList = new List<string>();
        private IList<string> lockedList = new List<string>();
        private IList<string> userCanceledList = new List<string>();

        /// <summary>
        /// Per-cause queues of lines still to be printed. They survive between PrintPage calls:
        /// filled on the first page, emptied line by line as lines are drawn, so later pages print
        /// only what remains.
        /// </summary>
        private IList<string> aclListClone = new List<string>();
        private IList<string> checkedOutListClone = new List<string>();
        private IList<string> lockedListClone = new List<string>();
        private IList<string> userCanceledListClone = new List<string>();

        /// <summary>
        /// Both counters are set to 1 before each print. seitenNummer is the number of the page
        /// being drawn and grows by one at every page break.
        /// </summary>
        private int startSeite;
        private int seitenNummer;

        public DokumentstatusChangesFailView()
        {
            // Creates the designer controls; the grid stays empty until OnLoad binds the data.
            InitializeComponent();
        }

        /// <summary>
        /// OnLoad and all handlers read from this controller, so it must be assigned before the
        /// control loads.
        /// </summary>
        [CreateNew]
        public DokumentstatusChangesFailController Controller { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // ACTION: Filterdialog schließen
            IActionSource actionSource = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateClose");
            // When no action source is registered, btnOK gets no binding, and the designer wires
            // no Click handler to it either.
            if (actionSource != null)
            {
                actionSource.AddNewActionTargetBinding(btnOK, "Click");
            }

            // IsDeleteProcess is compared as a string: only the exact value "1" selects the delete
            // wording. The search sentence must match the designer text of lblHeader character for
            // character, or Replace leaves the rename wording unchanged.
            if (this.Controller.IsDeleteProcess == "1")
            {
                // Delete prozess - text angleichen
                lblHeader.Text = lblHeader.Text.Replace(
                @"Die Umbenennung des Dokumentstatus ""{0}"" konnte nicht abgeschlossen werden, weil der Dokumentstatus ""{1}"" {2} von {3} Dokumenten nicht zugewiesen werden konnte.",
                @"Die Löschung des Dokumentstatus ""{0}"" konnte nicht abgeschlossen werden, weil der Dokumentstatus ""{1}"" {2} von {3} Dokumenten nicht zugewiesen werden konnte.");
            }

            // Placeholders are filled with string.Replace, so the count values must already be
            // strings. Example: old status "Entwurf", new status "Freigegeben", counts "3" and
            // "10" produce "...Dokumentstatus "Freigegeben" 3 von 10 Dokumenten...".
            lblHeader.Text = lblHeader.Text.Replace("{0}", this.Controller.FilterOldStatus.StatusBez);
            lblHeader.Text = lblHeader.Text.Replace("{1}", this.Controller.FilterNewStatus.StatusBez);
            lblHeader.Text = lblHeader.Text.Replace("{2}", this.Controller.CountOfFailedDocuments);
            lblHeader.Text = lblHeader.Text.Replace("{3}", this.Controller.CountOfDocuments);

            // New objects are built instead of editing the controller's items, so
            // Controller.ErrorList keeps the plain document numbers that PrintPage formats again.
            IList<IReturnFailChanges> newlist = new List<IReturnFailChanges>();

            foreach (IReturnFailChanges item in Controller.ErrorList)
            {
                IReturnFailChanges newItem = new ReturnFailChanges();
                // This plain copy stays in place for an Error value that matches none of the cases
                // below.
                newItem.DokuNr = item.DokuNr;
                switch (item.Error)
                {
                    case ErrorType.CheckedOut:
                        // The two leading spaces indent the document line under its group caption.
                        // Example: DokuNr 4711 and Info "user1" give "  Dok-Nr. 4711 - Ausgecheckt
                        // von: user1".
                        newItem.DokuNr = "  Dok-Nr. " + item.DokuNr + " - Ausgecheckt von: " + item.Info;
                        // Ursache is the grouping key, so every document with the same cause lands
                        // under one group row whose caption states cause and remedy.
                        newItem.Ursache =
                            "Dokument ist ausgecheckt - Abhilfe: Auscheckender Benutzer muss Dokument einchecken";
                        break;
                    case ErrorType.ACL:
                        newItem.DokuNr = "  Dok-Nr. " + item.DokuNr + " - Gesperrt durch Zugriffsliste";
                        newItem.Ursache =
                            "Dok. durch Zugriffsliste gesperrt - Abhilfe: Berechtigter muss den Dokumentstatus am Dok. manuell ändern";
                        break;
                    case ErrorType.Locked:
                        newItem.DokuNr = "  Dok-Nr. " + item.DokuNr + " - Im Zugriff von: " + item.Info;
                        newItem.Ursache =
                            "Dokument ist im Zugriff - Abhilfe: Benutzer muss Bearbeitung des Dokuments beenden";
                        break;
                    case ErrorType.UserCancel:
                        // A cancel concerns the whole run, so the row has no document number and
                        // only its group caption carries information.
                        newItem.Ursache = "Benutzer hat den Vorgang abgebrochen - Abhilfe: Vorgang wiederholen";
                        newItem.DokuNr = string.Empty;
                        break;
                }
                newlist.Add(newItem);
            }

            this.bindingSourceGruende.DataSource = newlist;
            this.grdGruende.DataSource = this.bindingSourceGruende;
            // Formatting runs after binding, so it can work on the columns the bound rows produce.
            this.Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdGruende);
            // Band 0 is grouped by Ursache, giving one group per cause. The group-by box and
            // column headers are hidden, so only captions and document lines show.
            this.grdGruende.AddGroupByColumns(0, "Ursache");
            this.grdGruende.GroupByBoxVisible = false;
            this.grdGruende.SetColumnHeadersVisible(0, false);
            // Groups are expanded only when the grid's visible rows and visible data rows add up
            // to fewer than 8; longer lists stay collapsed to their cause captions.
            if ((this.grdGruende.VisibleRowCount + this.grdGruende.VisibleDataRowCount) < 8)
            {
                this.grdGruende.ExpandAll();
            }

            // The lower text comes from the resources and uses the same {0} and {1} markers as the
            // header, filled with the same status names.
            lblAbhilfeUnten.Text = lblAbhilfeUnten.Text.Replace("{0}", this.Controller.FilterOldStatus.StatusBez);
            lblAbhilfeUnten.Text = lblAbhilfeUnten.Text.Replace("{1}", this.Controller.FilterNewStatus.StatusBez);
            // ToList copies the list but not the items, so the print output does not follow later
            // changes to the controller's list.
            list = this.Controller.ErrorList.ToList();
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // infoProvider holds windowSmartPartInfo, which describes a modal, fixed, centered
            // dialog of 720 by 380 with a title and no minimize or maximize box.
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }
        public event EventHandler RefreshSmartPartInfo;

        private void BtnDruckenClick(object sender, EventArgs e)
        {
            // A new PrintDocument per click gets exactly one PrintPage subscription, so pages are
            // not drawn twice by handlers left from earlier prints.
            PrintDocument pdoc = new PrintDocument();

            PrintDialog dialog = new PrintDialog();
            // Cancelling the dialog prints nothing and leaves the counters as they were.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Resetting both counters makes the next PrintPage call the first page, which
                // rebuilds the queues from the raw list.
                this.seitenNummer = 1;
                this.startSeite = 1;
                // The name is "DMS90035_" followed by the local time as yyyyMMdd_HHmmss, so job
                // names differ down to the second.
                pdoc.DocumentName = "DMS90035_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
                pdoc.PrinterSettings = dialog.PrinterSettings;
                pdoc.PrintPage += PrintPage;
                // Print raises PrintPage once per page until a call leaves HasMorePages false.
                pdoc.Print();
            }
        }

        /// <summary>
        /// Ends the page early: draws its number below the margin area, requests another page and
        /// advances the number, so the next PrintPage call prints the following page number.
        /// </summary>
        private void BreakPage(PrintPageEventArgs e, Font font)
        {
            e.HasMorePages = true;
            e.Graphics.DrawString(
                "Seite " + this.seitenNummer,
                font,
                Brushes.Black,
                new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height),
                StringFormat.GenericTypographic);
            this.seitenNummer++;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            using StringFormat format = new StringFormat();
            string txt = this.lblHeader.Text;
            // The margin box loses two header lines at the top and two at the bottom, and its
            // height is then cut to whole lines. Example: margin height 900 and line height 13
            // give 900 - 52 = 848, floor(848 / 13) = 65 lines, so the height becomes 845.
            RectangleF layout = RectangleF.Inflate(e.MarginBounds, 0, -2 * this.lblHeader.Font.GetHeight(e.Graphics));
            int lines = (int)Math.Floor(layout.Height / this.lblHeader.Font.GetHeight(e.Graphics));
            layout.Height = lines * this.lblHeader.Font.GetHeight(e.Graphics);
            format.Trimming = StringTrimming.Word;
            int chars, lNr;

            // page scipping
            while (this.seitenNummer < this.startSeite && txt.Length > 0)
            {
                int line;
                // Each pass removes from the front of the text the characters that fit one layout
                // box and counts one page. The loop stops when seitenNummer reaches startSeite or
                // the text is used up.
                e.Graphics.MeasureString(txt, this.lblHeader.Font, layout.Size, format, out chars, out line);
                txt = txt.Substring(chars);
                this.seitenNummer++;
            }

            int posY1 = 0;

            // Every printed text uses these 10-point sans-serif fonts, not the on-screen label
            // fonts.
            using Font dmsFont = new Font(FontFamily.GenericSansSerif, 10);
            using Font dmsFontBold = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            // Only the first page draws the date and the three labels and rebuilds the queues.
            // Later pages start with posY1 at 0 and go straight to the cause groups.
            if (this.seitenNummer < 2)
            {
                e.Graphics.MeasureString(this.lblHeader.Text, dmsFont, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lNr);
                // Datum
                e.Graphics.DrawString(System.DateTime.Today.ToShortDateString(), dmsFont, Brushes.Black, new RectangleF(e.MarginBounds.Width + 20, 80, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);

                // Header
                e.Graphics.DrawString(this.lblHeader.Text, dmsFont, Brushes.Black, new RectangleF(80, posY1 + 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
                // With the designer heights 60, 20 and 20, the header is drawn at y 100, the bold
                // label at 170 and the cause intro at 200, and posY1 ends at 120.
                posY1 += this.lblHeader.Height + 10;

                // Erforderliche Nacharbeit
                e.Graphics.DrawString(this.lblAbhilfeOben.Text, dmsFontBold, Brushes.Black, new RectangleF(80, posY1 + 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
                posY1 += this.lblAbhilfeOben.Height + 10;

                // Folgende Ursachen..
                e.Graphics.DrawString(this.extendedLabel1.Text, dmsFont, Brushes.Black, new RectangleF(80, posY1 + 100, e.MarginBounds.Width, e.MarginBounds.Height), StringFormat.GenericTypographic);
                posY1 += this.extendedLabel1.Height;

                // Fresh queues on every first page make a second print from the same dialog start
                // again from the full error list, not from what an earlier print left.
                aclListClone = new List<string>();
                checkedOutListClone = new List<string>();
                lockedListClone = new List<string>();
                userCanceledListClone = new List<string>();
                // With a null or empty list the queues stay empty and no cause group is printed.
                if (this.list != null && this.list.Count > 0)
                {
                    foreach (IReturnFailChanges item in this.list)
                    {
                        switch (item.Error)
                        {
                            case ErrorType.ACL:
                                // Printed lines have no leading spaces, unlike the grid rows built
                                // in OnLoad.
                                aclListClone.Add("Dok-Nr. " + item.DokuNr + " - Gesperrt durch Zugriffsliste");
                                break;
                            case ErrorType.CheckedOut:
                                checkedOutListClone.Add("Dok-Nr. " + item.DokuNr + " - Ausgecheckt von: " + item.Info);
                                break;
                            case ErrorType.Locked:
                                lockedListClone.Add("Dok-Nr. " + item.DokuNr + " - Im Zugriff von: " + item.Info);
                                break;
                            case ErrorType.UserCancel:
                                // The cancel queue keeps the raw DokuNr, which may be empty.
                                userCanceledListClone.Add(item.DokuNr);
                                break;
                        }
                    }
                }
            }

            // Cause groups are drawn only when the grid has rows; otherwise the page goes straight
            // to the closing text.
            if (grdGruende.GetRows().Count > 0)
            {
                int h = 0;
                // h is the height of the first visible grid row, or 0 when band 0 has no rows, and
                // sizes each gray heading box.
                if (grdGruende.GetRows(0).Count > 0)
                {
                    h = grdGruende.GetRowAtVisibleIndex(0).Height;
                }

                // Gruende
                posY1 += 120;
                // posY1 was moved down 120, giving y 240 on the first page and 120 on later pages.
                // Groups print in the fixed order ACL, checked out, locked, cancelled. A group
                // with items left after a break draws its cause text and heading again at the top
                // of the next page.
                if (aclListClone.Count > 0)
                {
                    // Ursache-Label
                    e.Graphics.DrawString(
                        "Ursache: Dok. durch Zugriffsliste gesperrt - Abhilfe: Berechtigter muss den Dokumentstatus am Dok. manuell ändern",
                        dmsFont,
                        Brushes.Black,
                        new RectangleF(80, posY1, e.MarginBounds.Width, e.MarginBounds.Height),
                        StringFormat.GenericTypographic);
                    posY1 += 20;
                    // The heading box is 500 wide at x 80, the same box as every document line
                    // below it.
                    e.Graphics.FillRectangle(Brushes.LightGray, new RectangleF(80, posY1, 500, h));
                    e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, h);
                    e.Graphics.DrawString(
                        "Dokumenten-Nr.",
                        dmsFont,
                        Brushes.Black,
                        new RectangleF(83, posY1, 200, h),
                        StringFormat.GenericTypographic);

                    this.aclList = this.aclListClone.ToList();
                    foreach (string item in this.aclList)
                    {
                        // The break test runs before each line and compares posY1 with
                        // MarginBounds.Height. On a break the page gets its number, and returning
                        // leaves the unprinted lines in the queue for the next call.
                        if (posY1 > e.MarginBounds.Height)
                        {
                            this.BreakPage(e, dmsFont);
                            return;
                        }

                        // Each line sits 20 below the previous one; its box takes the height of
                        // the first visible grid row.
                        posY1 += 20;
                        e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height);
                        e.Graphics.DrawString(
                            item,
                            dmsFont,
                            Brushes.Black,
                            new RectangleF(83, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        // Remove drops the first equal string, so duplicate lines are each removed
                        // once as they print and the queue count stays right.
                        this.aclListClone.Remove(item);
                    }
                    // Leaves a 40 gap before the next group.
                    posY1 += 40;
                }

                // Same layout and break handling as the ACL group, for checked-out documents.
                if (checkedOutListClone.Count > 0)
                {
                    // Ursache-Label
                    e.Graphics.DrawString(
                        "Ursache: Dokument ist ausgecheckt - Abhilfe: Auscheckender Benutzer muss Dokument einchecken",
                        dmsFont,
                        Brushes.Black,
                        new RectangleF(80, posY1, e.MarginBounds.Width, e.MarginBounds.Height),
                        StringFormat.GenericTypographic);
                    posY1 += 20;
                    e.Graphics.FillRectangle(Brushes.LightGray, new RectangleF(80, posY1, 500, h));
                    e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, h);
                    e.Graphics.DrawString(
                        "Dokumenten-Nr.",
                        dmsFont,
                        Brushes.Black,
                        new Rectangle(83, posY1, 500, h),
                        StringFormat.GenericTypographic);

                    this.checkedOutList = this.checkedOutListClone.ToList();
                    foreach (string item in this.checkedOutList)
                    {
                        if (posY1 > e.MarginBounds.Height)
                        {
                            this.BreakPage(e, dmsFont);
                            return;
                        }

                        posY1 += 20;
                        e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height);
                        e.Graphics.DrawString(
                            item,
                            dmsFont,
                            Brushes.Black,
                            new RectangleF(83, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        // Removing only after drawing keeps the line queued if the page ends
                        // before it.
                        this.checkedOutListClone.Remove(item);
                    }
                    posY1 += 40;
                }

                // Same pattern for documents that are in use.
                if (lockedListClone.Count > 0)
                {
                    // Ursache-Label
                    e.Graphics.DrawString(
                        "Ursache: Dokument ist im Zugriff - Abhilfe: Benutzer muss Bearbeitung des Dokuments beenden",
                        dmsFont,
                        Brushes.Black,
                        new RectangleF(80, posY1, e.MarginBounds.Width, e.MarginBounds.Height),
                        StringFormat.GenericTypographic);
                    posY1 += 20;
                    e.Graphics.FillRectangle(Brushes.LightGray, new RectangleF(80, posY1, 500, h));
                    e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, h);
                    e.Graphics.DrawString(
                        "Dokumenten-Nr.",
                        dmsFont,
                        Brushes.Black,
                        new Rectangle(83, posY1, 500, h),
                        StringFormat.GenericTypographic);

                    this.lockedList = this.lockedListClone.ToList();
                    foreach (string item in this.lockedList)
                    {
                        if (posY1 > e.MarginBounds.Height)
                        {
                            this.BreakPage(e, dmsFont);
                            return;
                        }

                        posY1 += 20;
                        e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height);
                        e.Graphics.DrawString(
                            item,
                            dmsFont,
                            Brushes.Black,
                            new RectangleF(83, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        this.lockedListClone.Remove(item);
                    }
                    posY1 += 40;
                }

                // The cancel group has no gray heading; its lines are the raw DokuNr values.
                if (userCanceledListClone.Count > 0)
                {
                    // Ursache-Label
                    e.Graphics.DrawString(
                        "Ursache: Benutzer hat den Vorgang abgebrochen - Abhilfe: Vorgang wiederholen",
                        dmsFont,
                        Brushes.Black,
                        new RectangleF(80, posY1, e.MarginBounds.Width, e.MarginBounds.Height),
                        StringFormat.GenericTypographic);
                    posY1 += 20;
                    this.userCanceledList = this.userCanceledListClone.ToList();
                    foreach (string item in this.userCanceledList)
                    {
                        if (posY1 > e.MarginBounds.Height)
                        {
                            this.BreakPage(e, dmsFont);
                            return;
                        }

                        posY1 += 20;
                        e.Graphics.DrawRectangle(Pens.Black, 80, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height);
                        e.Graphics.DrawString(
                            item,
                            dmsFont,
                            Brushes.Black,
                            new RectangleF(83, posY1, 500, this.grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        this.userCanceledListClone.Remove(item);
                    }
                    // This gap also separates the last group from the closing text drawn below.
                    posY1 += 40;
                }
            }

            // Folgende Schritte
            SizeF abhilfeSize = e.Graphics.MeasureString(this.lblAbhilfeUnten.Text, dmsFont, e.MarginBounds.Width, StringFormat.GenericTypographic);
            if (posY1 + 20 + abhilfeSize.Height > e.MarginBounds.Bottom)
            {
                this.BreakPage(e, dmsFont);
                return;
            }
            e.Graphics.DrawString(
                this.lblAbhilfeUnten.Text,
                dmsFont,
                Brushes.Black,
                new RectangleF(80, posY1 + 20, e.MarginBounds.Width, e.MarginBounds.Height),
                StringFormat.GenericTypographic);

            // page number
            e.Graphics.DrawString(
                "Seite " + seitenNummer,
                dmsFont,
                Brushes.Black,
                new RectangleF(e.MarginBounds.Width / 2 + 80, e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height),
                StringFormat.GenericTypographic);

            // Reaching this line means no group ended the page early, so the closing text and this
            // page number print only on the last page.
            e.HasMorePages = false;
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            // The help file is expected in the KonfigTool folder below the program directory that
            // ISystemManager reports.
            string helpPath = this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + @"\KonfigTool\DMSKONFIG.chm";
            // If the file is missing, message DMS90030 is shown instead of help.
            if (File.Exists(helpPath))
            {
                IHelpManager helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();
                // A missing help manager or help link ends the click without any message.
                if (helpManager != null)
                {
                    IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.DokumenteNichtAenderbar");
                    if (helpLink != null)
                    {
                        HelpObjectInfo helpObjectInfo = new HelpObjectInfo(this.Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(helpObjectInfo, helpLink);
                    }
                }
            }
            else
            {
                this.Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }

        #region ISmartPartInfoProvider Members

        protected virtual void OnRefreshSmartPartInfo()
        {
            // The null-conditional call raises the event only when a handler is attached, so an
            // empty subscriber list throws nothing.
            RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        private void FireRefreshSmartPartInfo()
        {
            // Raises the same event in the same way as OnRefreshSmartPartInfo.
            RefreshSmartPartInfo?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
