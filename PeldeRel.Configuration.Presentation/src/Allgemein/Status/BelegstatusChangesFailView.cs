/*
 * Shows, in a modal dialog, which documents could not receive a new document status after a rename
 * or delete, and prints the same information as a report. OnLoad reads everything from the
 * controller: it fills the placeholders of the header and lower remedy texts, turns each error
 * entry into a grid row grouped by its cause text, and keeps the raw error list in a field for
 * printing. The print button resets the page counters and starts a PrintDocument whose PrintPage
 * handler sorts that field into per-cause lists and draws the header, cause groups, remedy text
 * and page number. The help button opens a help topic only when the help file exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Interface;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    [SmartPart("PeldeRel.Configuration.Presentation.BelegstatusChangesFailView")]
    public partial class BelegstatusChangesFailView : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Feeds grdGruende; its DataSource is only set in OnLoad, so before loading the grid shows
        /// no rows.
        /// </summary>
        private readonly BindingSource bindingSourceGruende = new BindingSource();
        /// <summary>
        /// Holds the controller's raw error entries, copied at the end of OnLoad; PrintPage builds
        /// its own texts from DokuNr and Info here rather than from the reformatted grid rows.
        /// </summary>
        private IList<IReturnFailChanges> list = new List<IReturnFailChanges>();

        // Listen für die tatsächlichen Beleg-Nr.
        private IList<string> aclList = new List<string>();
        /// <summary>
        /// Filled by PrintPage with one formatted line per failed document of each cause; being
        /// fields, their contents persist from one PrintPage call to the next. They are emptied on
        /// every first page, and each line leaves its list once it is printed.
        /// </summary>
        private IList<string> checkedOutList = new List<string>();
        private IList<string> lockedList = new List<string>();
        private IList<string> userCanceledList = new List<string>();

        // Listen für die ausgefüllten Beleg-Nr.
        private IList<string> aclListClone = new List<string>();
        /// <summary>
        /// Set to copies of the lists above just before their entries are drawn.
        /// </summary>
        private IList<string> checkedOutListClone = new List<string>();
        private IList<string> lockedListClone = new List<string>();
        private IList<string> userCanceledListClone = new List<string>();

        /// <summary>
        /// Page counters shared between BtnDruckenClick and the successive PrintPage calls of one
        /// print job; seitenNummer is the page being drawn, and both are set to 1 before each job.
        /// </summary>
        private int startSeite;
        private int seitenNummer;

        #region Konstruktor

        public BelegstatusChangesFailView()
        {
            // Only builds the controls; Controller is not yet assigned here, so anything that
            // needs it waits until OnLoad.
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// OnLoad, the help button and printing all read from this controller, so it must be
        /// assigned before the control is loaded.
        /// </summary>
        [CreateNew]
        public BelegstatusChangesFailController Controller { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Fills the texts and the grid once the control is loaded, when Controller is available.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1306:SetLocaleForDataTypes", MessageId = "System.String.Format(System.String,System.Object)", Justification = "Assignment to TextBox. As the text is being read by the user, the currect culture is required.")]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Routes the OK button's Click through the controller's close action; if no such
            // action source is registered, OK gets no handler here.
            var closeAction = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.BelegstatusChangesFailClose");

            if (closeAction != null)
            {
                closeAction.AddNewActionTargetBinding(btnOK, "Click");
            }

            // The delete wording has to be swapped in before the placeholders are filled, because
            // after that the rename sentence no longer matches the search text and Replace would
            // change nothing. Only the sentence is replaced; the leading message code line stays.
            if (Controller.IsDeleteProcess == "1")
            {
                lblHeader.Text = lblHeader.Text.Replace("Die Umbenennung des Belegstatus \"{0}\" konnte nicht abgeschlossen werden, weil der Belegstatus \"{1}\" {2} von {3} Belegen nicht zugewiesen werden konnte.", "Die Löschung des Belegstatus \"{0}\" konnte nicht abgeschlossen werden, weil der Belegstatus \"{1}\" {2} von {3} Belegen nicht zugewiesen werden konnte.");
            }

            // Each placeholder is replaced wherever it occurs. Example: old status "Entwurf", new
            // "Freigegeben", 3 failed of 10 gives "...Belegstatus \"Entwurf\"... Belegstatus
            // \"Freigegeben\" 3 von 10 Belegen...".
            lblHeader.Text = lblHeader.Text.Replace("{0}", Controller.FilterOldStatus.StatusBez);
            lblHeader.Text = lblHeader.Text.Replace("{1}", Controller.FilterNewStatus.StatusBez);
            lblHeader.Text = lblHeader.Text.Replace("{2}", Controller.CountOfFailedBelege);
            lblHeader.Text = lblHeader.Text.Replace("{3}", Controller.CountOfBelege);

            // Display rows are new objects, so the controller's error entries keep their plain
            // DokuNr for printing.
            IList<IReturnFailChanges> tempList = new List<IReturnFailChanges>();
            foreach (IReturnFailChanges error in Controller.ErrorList)
            {
                // DokuNr first gets the bare number; the cases below overwrite it with a readable
                // line, and Ursache receives the cause and remedy text that later serves as the
                // group heading.
                IReturnFailChanges tempItem = new ReturnFailChanges();
                tempItem.DokuNr = error.DokuNr;
                switch (error.Error)
                {
                    case ErrorType.AccessList:
                        tempItem.DokuNr = "  Beleg-Nr. " + error.DokuNr + " - Gesperrt durch Zugriffsliste";
                        tempItem.Ursache = @"Beleg durch Zugriffsliste gesperrt - Abhilfe: Berechtigter muss den Belegstatus am Beleg manuell ändern";
                        break;

                    case ErrorType.CheckedOut:
                        tempItem.DokuNr = "  Beleg-Nr. " + error.DokuNr + " - Ausgecheckt von: " + error.Info;
                        tempItem.Ursache = @"Beleg ist ausgecheckt - Abhilfe: Auscheckender Benutzer muss Beleg einchecken";
                        break;

                    case ErrorType.Locked:
                    {
                        tempItem.DokuNr = "  Beleg-Nr. " + error.DokuNr + " - Im Zugriff von: " + error.Info;
                        tempItem.Ursache = @"Beleg ist im Zugriff - Abhilfe: Benutzer muss Bearbeitung des Belegs beenden";
                        break;
                    }
                    // A cancellation concerns the whole process rather than one document, so its
                    // row carries no document number, only the cause.
                    case ErrorType.UserCanceled:
                    {
                        tempItem.Ursache = @"Benutzer hat den Vorgang abgebrochen - Abhilfe: Vorgang wiederholen";
                        tempItem.DokuNr = String.Empty;
                        break;
                    }
                }
                tempList.Add(tempItem);
                
            }

            // The grid is bound through the binding source so the formatting and grouping below
            // act on these display rows.
            bindingSourceGruende.DataSource = tempList;
            grdGruende.DataSource = bindingSourceGruende;

            Controller.WorkItem.Services.Get<IGridPresentation>().FormatGrid(grdGruende);
            // Grouping by Ursache puts all rows of one cause under a single group row; the
            // group-by box and column headers are hidden, so only these group rows and the
            // document lines show.
            grdGruende.AddGroupByColumns(0, "Ursache");
            grdGruende.GroupByBoxVisible = false;
            grdGruende.SetColumnHeadersVisible(0, false);

            // Groups are opened automatically only while the total stays small. Example: a total
            // of 5 expands everything, while 8 or more leaves the groups as the grid shows them.
            if (grdGruende.VisibleRowCount + grdGruende.VisibleDataRowCount < 8)
            {
                grdGruende.ExpandAll();
            }

            // The lower remedy text uses the same {0} and {1} placeholders as the header, filled
            // with the old and new status names.
            lblAbhilfeUnten.Text = lblAbhilfeUnten.Text.Replace("{0}", Controller.FilterOldStatus.StatusBez);
            lblAbhilfeUnten.Text = lblAbhilfeUnten.Text.Replace("{1}", Controller.FilterNewStatus.StatusBez);
            list = Controller.ErrorList.ToList();
        }

        /// <summary>
        /// Delegates to infoProvider, which holds windowSmartPartInfo: a modal, fixed, centered
        /// dialog with its title and a size of 720 by 402.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// Raised by OnRefreshSmartPartInfo and FireRefreshSmartPartInfo.
        /// </summary>
        public event EventHandler RefreshSmartPartInfo;

        #endregion

        #region Event Handling

        /// <summary>
        /// Asks for a printer and prints only if the dialog is confirmed. A new PrintDocument is
        /// created per click, so PrintPage is attached exactly once per job.
        /// </summary>
        private void BtnDruckenClick(object sender, EventArgs e)
        {
            using (var pd = new PrintDocument())
            using (var pdlg = new PrintDialog())
            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                // Both counters start at 1, so PrintPage begins with the first page and draws the
                // header block.
                seitenNummer = 1;
                startSeite = 1;
                // The document name is the message code followed by the current local time to the
                // second, in yyyyMMdd_HHmmss form.
                pd.DocumentName = "DMS90035_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
                pd.PrinterSettings = pdlg.PrinterSettings;
                pd.PrintPage += PrintPage;
                pd.Print();
            }
        }

        /// <summary>
        /// Called by the PrintDocument once per page for as long as the previous call set
        /// HasMorePages; state carried between calls lives in the fields, not in locals.
        /// </summary>
        /// <summary>
        /// Ends the page early: draws its number below the margin area, requests another page and
        /// advances the number, so the next PrintPage call goes on with the lines still queued.
        /// </summary>
        private void BreakPage(PrintPageEventArgs e, Font font)
        {
            e.HasMorePages = true;
            e.Graphics.DrawString(
                "Seite " + seitenNummer.ToString(),
                font, Brushes.Black,
                new Rectangle(e.MarginBounds.Width / 2 + 80,
                                                    e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height),
                StringFormat.GenericTypographic);

            seitenNummer++;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            using var stringFormat = new StringFormat();
            string stringToPrint = lblHeader.Text;

            // Shrinks the margin area by two header lines at the top and two at the bottom.
            // Example: margin height 900 and a line height of 15 leave 900 - 60 = 840.
            var r = RectangleF.Inflate(e.MarginBounds, 0,
                -2 * (lblHeader.Font.GetHeight(e.Graphics)));

            // Rounds the height down to whole lines. Example: 845 / 15 = 56.33, floored to 56, so
            // the height becomes 56 * 15 = 840.
            int totalPageLines = (int)Math.Floor(r.Height / lblHeader.Font.GetHeight(e.Graphics));
            r.Height = totalPageLines * lblHeader.Font.GetHeight(e.Graphics);

            int charactersOnPage;
            int linesPerPage;

            stringFormat.Trimming = StringTrimming.Word;

            // Drops the header text already printed on earlier pages, one measured page per step;
            // with both counters at 1, as BtnDruckenClick sets them, the body does not run.
            while (seitenNummer < startSeite && stringToPrint.Length > 0)
            {
                e.Graphics.MeasureString(stringToPrint,
                    lblHeader.Font, r.Size, stringFormat, out charactersOnPage, out linesPerPage);
                stringToPrint = stringToPrint.Substring(charactersOnPage);
                seitenNummer++;
            }

            // allStringToPrint decides at the end whether another page is requested.
            string allStringToPrint = seitenNummer < 2 ? lblHeader.Text : String.Empty;
            int y = 0;
            using Font normalFont = new Font(FontFamily.GenericSansSerif, 10);
            using Font boldFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // The date, the header and the two upper labels are drawn only on the first page.
            if (seitenNummer < 2)
            {
                // Measures how much of the header fits into the margin area and keeps only the
                // rest; if everything fits, allStringToPrint becomes empty.
                e.Graphics.MeasureString(allStringToPrint,
                    normalFont, e.MarginBounds.Size,
                    StringFormat.GenericTypographic, out charactersOnPage, out linesPerPage);
                allStringToPrint = allStringToPrint.Substring(charactersOnPage);

                // The date goes to the right of the text block. Example: a margin width of 650
                // puts it at x = 670, y = 80.
                e.Graphics.DrawString(DateTime.Today.ToShortDateString(),
                    normalFont, Brushes.Black,
                    new RectangleF(
                        e.MarginBounds.Width + 20,
                        80,
                        e.MarginBounds.Width,
                        e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                // Text blocks are drawn at y + 100, and y then advances by the label's on-screen
                // height plus 10. Example: header 60 gives y = 70, lblAbhilfeOben 20 gives 100,
                // extendedLabel2 20 gives 120.
                e.Graphics.DrawString(lblHeader.Text,
                    normalFont, Brushes.Black,
                    new RectangleF(
                        80,
                        y + 100,
                        e.MarginBounds.Width,
                        e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                y += (lblHeader.Height + 10);

                e.Graphics.DrawString(lblAbhilfeOben.Text,
                    boldFont, Brushes.Black,
                    new RectangleF(
                        80,
                        y + 100,
                        e.MarginBounds.Width,
                        e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                y += (lblAbhilfeOben.Height + 10);

                e.Graphics.DrawString(extendedLabel2.Text,
                    normalFont, Brushes.Black,
                    new RectangleF(
                        80,
                        y + 100,
                        e.MarginBounds.Width,
                        e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                y += extendedLabel2.Height;

                // Sorts the raw errors into one list per cause, using the grid's wording without
                // the leading spaces; cancellations keep only DokuNr.
                aclList = new List<string>();
                checkedOutList = new List<string>();
                lockedList = new List<string>();
                userCanceledList = new List<string>();
                if (list != null && list.Count > 0)
                {
                    foreach (IReturnFailChanges failInfo in list)
                    {
                        switch (failInfo.Error)
                        {
                            case ErrorType.AccessList:
                                aclList.Add("Beleg-Nr. " + failInfo.DokuNr + " - Gesperrt durch Zugriffsliste");

                                break;
                            case ErrorType.CheckedOut:
                                checkedOutList.Add("Beleg-Nr. " + failInfo.DokuNr + " - Ausgecheckt von: " + failInfo.Info);

                                break;
                            case ErrorType.Locked:
                                {
                                    lockedList.Add("Beleg-Nr. " + failInfo.DokuNr + " - Im Zugriff von: " + failInfo.Info);

                                    break;
                                }
                            case ErrorType.UserCanceled:
                                {
                                    userCanceledList.Add(failInfo.DokuNr);
                                    break;
                                }
                        }
                    }
                }
            }

            // The cause groups are drawn only when the grid has rows.
            if (grdGruende.GetRows().Count > 0)
            {
                // The height of the first visible grid row becomes the height of the gray header
                // cells; it stays 0 when GetRows(0) returns no rows.
                int topForHeaderRow = 0;
                if (grdGruende.GetRows(0).Count > 0)
                {
                    topForHeaderRow = grdGruende.GetRowAtVisibleIndex(0).Height;
                }

                // Moves below the upper text block. Example: y = 120 after the labels becomes 240.
                y += 120;
                
                // Each cause group prints its cause and remedy line, then a gray, outlined
                // "Beleg-Nr." header cell 500 wide at x = 80, then one outlined line per entry.
                if (aclList.Count > 0)
                {
                    e.Graphics.DrawString("Ursache: Beleg durch Zugriffsliste gesperrt - Abhilfe: Berechtigter muss den Belegstatus am Beleg manuell ändern",
                    normalFont, Brushes.Black,
                    new RectangleF(
                    80,
                    y,
                    e.MarginBounds.Width,
                    e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                    y += 20;

                    e.Graphics.FillRectangle(
                        Brushes.LightGray,
                        new Rectangle(80, y, 500,
                                            topForHeaderRow));

                    e.Graphics.DrawRectangle(
                        Pens.Black,
                        80, y, 500,
                        topForHeaderRow);

                    e.Graphics.DrawString(
                        "Beleg-Nr.",
                        normalFont, Brushes.Black,
                        new Rectangle(83, y,
                                                500, topForHeaderRow),
                        StringFormat.GenericTypographic);
                    aclListClone = aclList.ToList();

                    foreach (var item in aclListClone)
                    {
                        // When this check applies, the page ends early: the page number is drawn,
                        // another page is requested, seitenNummer advances, and the return skips
                        // everything below on this page.
                        if (y + 20 + topForHeaderRow > e.MarginBounds.Bottom)
                        {
                            BreakPage(e, normalFont);
                            return;
                        }

                        y += 20;

                        e.Graphics.DrawRectangle(
                            Pens.Black,
                            80, y,
                            500, grdGruende.GetRowAtVisibleIndex(0).Height);

                        e.Graphics.DrawString(item,
                            normalFont, Brushes.Black,
                            new Rectangle(83,
                                            y, 500,
                                            grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        aclList.Remove(item);
                    }

                    // Leaves a gap of 40 before the next cause group.
                    y += 40;
                }

                if (checkedOutList.Count > 0)
                {
                    e.Graphics.DrawString("Ursache: Beleg ist ausgecheckt - Abhilfe: Auscheckender Benutzer muss Beleg einchecken",
                    normalFont, Brushes.Black,
                    new RectangleF(
                    80,
                    y,
                    e.MarginBounds.Width,
                    e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                    y += 20;

                    e.Graphics.FillRectangle(
                        Brushes.LightGray,
                        new Rectangle(80, y, 500,
                                                topForHeaderRow));

                    e.Graphics.DrawRectangle(
                        Pens.Black,
                        80, y, 500,
                        topForHeaderRow);

                    e.Graphics.DrawString(
                        "Beleg-Nr.",
                        normalFont, Brushes.Black,
                        new Rectangle(83, y,
                                                500, topForHeaderRow),
                        StringFormat.GenericTypographic);
                    checkedOutListClone = checkedOutList.ToList();
                    foreach (var item in checkedOutListClone)
                    {
                        if (y + 20 + topForHeaderRow > e.MarginBounds.Bottom)
                        {
                            BreakPage(e, normalFont);
                            return;
                        }

                        y += 20;

                        e.Graphics.DrawRectangle(
                            Pens.Black,
                            80, y, 500,
                            grdGruende.GetRowAtVisibleIndex(0).Height);

                        e.Graphics.DrawString(item,
                            normalFont, Brushes.Black,
                            new Rectangle(83,
                                            y, 500,
                                            grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        checkedOutList.Remove(item);
                    }

                    y += 40;
                }

                if (lockedList.Count > 0)
                {
                    e.Graphics.DrawString("Ursache: Beleg ist im Zugriff - Abhilfe: Benutzer muss Bearbeitung des Belegs beenden",
                    normalFont, Brushes.Black,
                    new RectangleF(
                    80,
                    y,
                    e.MarginBounds.Width,
                    e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                    y += 40;

                    e.Graphics.FillRectangle(
                        Brushes.LightGray,
                        new Rectangle(80, y, 500,
                                            topForHeaderRow));

                    e.Graphics.DrawRectangle(
                        Pens.Black,
                        80, y, 500,
                        topForHeaderRow);

                    e.Graphics.DrawString(
                        "Beleg-Nr.",
                        normalFont, Brushes.Black,
                        new Rectangle(83, y,
                                                500, topForHeaderRow),
                        StringFormat.GenericTypographic);
                    lockedListClone = lockedList.ToList();

                    foreach (var item in lockedListClone)
                    {
                        if (y + 20 + topForHeaderRow > e.MarginBounds.Bottom)
                        {
                            BreakPage(e, normalFont);
                            return;
                        }

                        y += 20;

                        e.Graphics.DrawRectangle(
                            Pens.Black,
                            80, y, 500,
                            grdGruende.GetRowAtVisibleIndex(0).Height);

                        e.Graphics.DrawString(item,
                            normalFont, Brushes.Black,
                            new Rectangle(83,
                                            y, 500,
                                            grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        lockedList.Remove(item);
                    }

                    y += 40;
                }

                // Cancellations get no "Beleg-Nr." header cell; only the cause line and their
                // entries are drawn.
                if (userCanceledList.Count > 0)
                {
                    e.Graphics.DrawString("Ursache: Benutzer hat den Vorgang abgebrochen - Abhilfe: Vorgang wiederholen",
                    normalFont, Brushes.Black,
                    new RectangleF(
                    80,
                    y,
                    e.MarginBounds.Width,
                    e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

                    y += 20;

                    userCanceledListClone = userCanceledList.ToList();

                    foreach (var item in userCanceledListClone)
                    {
                        if (y + 20 + topForHeaderRow > e.MarginBounds.Bottom)
                        {
                            BreakPage(e, normalFont);
                            return;
                        }

                        y += 20;

                        e.Graphics.DrawRectangle(
                            Pens.Black,
                            80, y, 500,
                            grdGruende.GetRowAtVisibleIndex(0).Height);

                        e.Graphics.DrawString(item,
                            normalFont, Brushes.Black,
                            new Rectangle(83,
                                            y, 500,
                                            grdGruende.GetRowAtVisibleIndex(0).Height),
                            StringFormat.GenericTypographic);
                        userCanceledList.Remove(item);
                    }

                    y += 40;
                }
            }

            // The lower remedy text follows 20 below the last group, or below the upper block when
            // no groups were drawn; if it does not fit above the margin, it goes to the next page.
            if (y + 20 + e.Graphics.MeasureString(lblAbhilfeUnten.Text, normalFont, e.MarginBounds.Width, StringFormat.GenericTypographic).Height > e.MarginBounds.Bottom)
            {
                BreakPage(e, normalFont);
                return;
            }

            e.Graphics.DrawString(lblAbhilfeUnten.Text,
                        normalFont, Brushes.Black,
                        new RectangleF(
                        80,
                        y + 20,
                        e.MarginBounds.Width,
                        e.MarginBounds.Height),
                        StringFormat.GenericTypographic);

            // The page number sits below the margin area. Example: margin width 650 and height 900
            // give x = 405, y = 1020.
            e.Graphics.DrawString(
                    "Seite " + seitenNummer.ToString(),
                    normalFont, Brushes.Black,
                    new Rectangle(e.MarginBounds.Width / 2 + 80,
                                                        e.MarginBounds.Height + 120, e.MarginBounds.Width, e.MarginBounds.Height),
                    StringFormat.GenericTypographic);

            // Another page is requested only while allStringToPrint still holds text; on the first
            // page that is the part of the header that MeasureString could not fit.
            if (allStringToPrint.Length > 0)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }


        /// <summary>
        /// Opens the help topic only if DMSKONFIG.chm exists below the program directory in
        /// KonfigTool; a missing help manager or link ends silently, and a missing file shows
        /// message DMS90030.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            if (File.Exists(Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + "\\KonfigTool\\DMSKONFIG.chm"))
            {
                IHelpManager helpManager = Controller.WorkItem.Services.Get<IHelpManager>();

                if (helpManager != null)
                {
                    IHelpLink link = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.BelegeNichtAenderbar");

                    if (link != null)
                    {
                        var hoi = new HelpObjectInfo(Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(hoi, link);
                    }
                }
            }
            else
            {
                Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }
        #endregion

        /// <summary>
        /// Protected and virtual so derived views can raise the event or change how it is raised.
        /// </summary>
        protected virtual void OnRefreshSmartPartInfo()
        {
            if (RefreshSmartPartInfo != null)
            {
                RefreshSmartPartInfo(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot lead to calling null.
        /// </summary>
        private void FireRefreshSmartPartInfo()
        {
            EventHandler temp = RefreshSmartPartInfo;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }
    }
}
