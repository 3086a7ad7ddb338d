/*
 * A Windows Forms user control that hosts the WPF document viewer in an element host and keeps it
 * in step with BelegDetailController. OnLoad creates and configures the viewer, shows the current
 * data, then subscribes to the controller's PropertyChanged and to the page requests from
 * DibuBuchen. Each ViewerData change runs UpdateViewer, which rebuilds documents and OCR markers
 * only when the document id has changed and always refreshes the note. In booking mode, Ctrl
 * shortcuts and document navigation are forwarded to the controller. Dispose removes the handlers
 * that the view added.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using PeldeRel.PlugIn.Dibu.Presentation.OpCodes;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;
using Torderel.DocumentViewer.Interface;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WinForms;

namespace PeldeRel.PlugIn.Dibu.Presentation
{
    [SmartPart("PeldeRel.Dibu.BelegDetail")]
    public class BelegDetailView : UserControl
    {
        private Form ownerForm;
        private TorderelElementHost elementHost;
        private IDocumentViewerUC documentViewer;
        private IContainer components;
        private Panel panelViewer;

        /// <summary>
        /// Stores the OCR tab position from before it was hidden, so ShowOcrTab can restore it; it
        /// starts on the right.
        /// </summary>
        private TabPlacement lastVisibleOcrTabPlacement = TabPlacement.TabControlRight;

        public BelegDetailView()
        {
            using (DmsRecorder.RecordScope(Reasons.UserAction, OpCodes.BelegDetailViewOpCodes.Constructor))
            {
                InitializeComponent();
            }
        }

        private void DibuBuchenOnNextPageRequested(object sender, EventArgs eventArgs)
        {
            MoveNextPage();
        }

        private void DibuBuchenOnPreviousPageRequested(object sender, EventArgs eventArgs)
        {
            MovePreviousPage();
        }

        #region [ CAB Dependencies ]
        
        /// <summary>
        /// CreateNew gives each view its own controller instance.
        /// </summary>
        [CreateNew]
        public BelegDetailController Controller { get; set; }

        #endregion

        #region [ Event methods ]

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // ownerForm is null after the owning form has closed (see OwnerFormOnClosed) or when
            // FindForm found no form at load, so the first Enter after that registers again and
            // reloads.
            if (this.ownerForm == null)
            {
                ownerForm = RegisterNewOwnerForm();

                // Die View-Daten aktualisieren wenn der User in die View springt.
                // Dadurch wird sichergestellt, dass immer der aktuelle Indexierungsstand im Ansichtsfenster dargestellt wird
                // falls dieser beim letzten Wechsel in die View geändert wurde.
                Controller.RefreshViewerData();
            }
        }

        /// <summary>
        /// FindForm returns null while the control has no parent form; then no Closed handler is
        /// attached and null is returned, so a later OnEnter tries again.
        /// </summary>
        private Form RegisterNewOwnerForm()
        {
            var newOwnerForm = this.FindForm();
            if (newOwnerForm != null)
                newOwnerForm.Closed += OwnerFormOnClosed;

            return newOwnerForm;
        }

        protected override void OnLoad(EventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.UserAction, OpCodes.BelegDetailViewOpCodes.OnLoad)) 
            { 
                base.OnLoad(e);
                // The viewer must exist before UpdateViewer uses documentViewer. The
                // PropertyChanged subscription comes after the first UpdateViewer, so later state
                // changes trigger further updates.
                ownerForm = RegisterNewOwnerForm();
                InitializeViewer();
                UpdateViewer();

                Controller.PropertyChanged += ControllerOnPropertyChanged;

                if (Controller.DibuBuchen != null)
                {
                    Controller.DibuBuchen.PreviousPageRequested += DibuBuchenOnPreviousPageRequested;
                    Controller.DibuBuchen.NextPageRequested += DibuBuchenOnNextPageRequested;
                }
            }
        }

        /// <summary>
        /// Unhooks and forgets the form, so that entering the view under a new form registers it
        /// and refreshes the data again.
        /// </summary>
        private void OwnerFormOnClosed(object sender, EventArgs eventArgs)
        {
            ownerForm.Closed -= OwnerFormOnClosed;
            ownerForm = null;
        }

        #endregion

        #region [ Dispose ]

        /// <summary>
        /// Removes the handlers added in OnLoad, InitializeViewer and SetupShortCutHandlers, so the
        /// controller and DibuBuchen stop calling into a disposed view. base.Dispose runs in the
        /// finally block even if that cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            using (DmsRecorder.RecordScope(Reasons.UserAction, BelegDetailViewOpCodes.Dispose, disposing.ToString())) { 
                try
                {
                    if (disposing)
                    {
                        if (components != null)
                        {
                            if (documentViewer != null)
                            {
                                documentViewer.Documents = null;
                                documentViewer.NextDocumentRequested -= DocumentViewerNextDocumentRequested;
                                documentViewer.PreviousDocumentRequested -= DocumentViewerPreviousDocumentRequested;

                                var viewerControl = documentViewer as System.Windows.Controls.Control;
                                if (viewerControl != null)
                                    viewerControl.KeyUp -= ViewerControlOnKeyUp;
                            }

                            components.Dispose();
                        }

                        if (Controller != null)
                        {
                            Controller.PropertyChanged -= ControllerOnPropertyChanged;
                            if (Controller.DibuBuchen != null)
                            {
                                Controller.DibuBuchen.PreviousPageRequested -= DibuBuchenOnPreviousPageRequested;
                                Controller.DibuBuchen.NextPageRequested -= DibuBuchenOnNextPageRequested;
                            }
                        }

                        if (elementHost != null)
                            elementHost.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        #endregion

        #region [ Viewer ]

        private void InitializeViewer()
        {
            using (DmsRecorder.RecordScope(Reasons.UserAction, BelegDetailViewOpCodes.InitializeViewer))
            {
                // The viewer is configured right after creation, before it is placed into the
                // host.
                this.documentViewer = Controller.CreateViewer();
                this.documentViewer.ThumbnailTabPlacement = TabPlacement.TabControlTop;
                this.documentViewer.RechnungTabPlacement = TabPlacement.TabControlHidden;
                this.documentViewer.StatusBarVisibility = Visibility.Collapsed;
                this.documentViewer.DocumentNavigatorDocumentNumberVisibility = Visibility.Collapsed;
                this.documentViewer.IsNoteEditEnabled = false;
                this.documentViewer.MaxLengthOfNote = 100;
                this.documentViewer.DocumentNavigatorVisibility = Visibility.Visible;
                this.documentViewer.IsStempelConfigurationEnabled = false;
                this.documentViewer.IsMagnifierEnabled = true;
                this.documentViewer.ShowPagesOfAttachments = true;

                // In booking mode, next and previous stay enabled at all times, and the viewer's
                // requests go to the controller, which navigates through DibuBuchen.
                if (Controller.IsInBuchenModus)
                {
                    this.documentViewer.OcrTabPlacement = TabPlacement.TabControlHidden;
                    this.documentViewer.IsMoveToNextDocumentAlwaysEnabled = true;
                    this.documentViewer.IsMoveToPreviousDocumentAlwaysEnabled = true;
                    this.documentViewer.NextDocumentRequested += this.DocumentViewerNextDocumentRequested; 
                    this.documentViewer.PreviousDocumentRequested += DocumentViewerPreviousDocumentRequested;
                } else
                {
                    this.documentViewer.OcrTabPlacement = TabPlacement.TabControlHidden;
                    this.documentViewer.IsMoveToNextDocumentAlwaysEnabled = false;
                    this.documentViewer.IsMoveToPreviousDocumentAlwaysEnabled = false;
                }

                // The element host bridges the WPF viewer control into the Windows Forms panel.
                this.elementHost = new TorderelElementHost();
                this.elementHost.Dock = DockStyle.Fill;
                this.elementHost.Child = this.documentViewer.UserControl;

                this.panelViewer.Controls.Add(this.elementHost);
                SetupShortCutHandlers(this.documentViewer);
                this.Controller.AddViewerToolBarEntries(documentViewer);
            }
        }

        /// <summary>
        /// Shortcuts are hooked only when DibuBuchen exists and the viewer is a WPF Control;
        /// otherwise no keys are handled.
        /// </summary>
        private void SetupShortCutHandlers(IDocumentViewerUC viewer)
        {
            if (this.Controller.DibuBuchen == null)
                return;

            var viewerControl = viewer as System.Windows.Controls.Control;
            if (viewerControl != null)
                viewerControl.KeyUp += ViewerControlOnKeyUp;
        }

        /// <summary>
        /// Reacts on key release. The Ctrl state is read from the keyboard at that moment: Ctrl+R
        /// marks the receipt as booked and Ctrl+Oem1 links it to a booking. Other keys are ignored.
        /// </summary>
        private void ViewerControlOnKeyUp(object sender, System.Windows.Input.KeyEventArgs keyEventArgs)
        {
            if (this.Controller.DibuBuchen == null)
                return;

            if (!IsControlKeyPressed())
                return;

            switch (keyEventArgs.Key)
            {
                case Key.R:
                    Controller.OnAlsGebuchtMarkieren();
                    break;
                case Key.Oem1:
                    Controller.OnMitBuchungVerbinden();
                    break;
            }
        }

        private static bool IsControlKeyPressed()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) ||
                   Keyboard.IsKeyDown(Key.RightCtrl);
        }

        private void DocumentViewerPreviousDocumentRequested(object sender, EventArgs e)
        {
            this.Controller.MovePrevious();
        }

        private void DocumentViewerNextDocumentRequested(object sender, EventArgs e)
        {
            this.Controller.MoveNext();
        }

        private void ControllerOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "ViewerData")
                this.UpdateViewer();
        }

        /// <summary>
        /// Documents and markers are rebuilt only when the id has changed; the note is always
        /// updated. For example, after Ok in the properties dialog the id stays the same, so only
        /// the note is written again.
        /// </summary>
        private void UpdateViewer()
        {
            using (DmsRecorder.RecordScope(Reasons.UserAction, BelegDetailViewOpCodes.UpdateViewer))
            {
                if (Controller.HasDocIdChangedSinceLastProvide)
                {
                    var viewerDocuments = this.Controller.ProvideViewerDocuments();
                    this.documentViewer.Documents = viewerDocuments;
                    this.documentViewer.ActiveDocument = viewerDocuments.FirstOrDefault();

                    // An empty id yields an empty collection and no active document, so the OCR
                    // tab and markers are skipped.
                    if (this.documentViewer.ActiveDocument == null)
                        return;

                    if (Controller.ShouldShowOcrMarkers)
                    {
                        ShowOcrTab();
                        ShowOcrMarkers(documentViewer.ActiveDocument);
                    }
                    else
                    {
                        HideOcrTab();
                    }
                }

                // Also covers the case where the id is unchanged but no document is shown.
                if (documentViewer.ActiveDocument == null)
                    return;

                UpdateDocumentNote(documentViewer.ActiveDocument);
            }
        }

        private void HideOcrTab()
        {
            // Returns early when the tab is already hidden, so the stored placement is never
            // overwritten with Hidden, which would stop ShowOcrTab from restoring it.
            if (documentViewer.OcrTabPlacement == TabPlacement.TabControlHidden)
                return;

            lastVisibleOcrTabPlacement = documentViewer.OcrTabPlacement;
            documentViewer.OcrTabPlacement = TabPlacement.TabControlHidden;
        }

        private void ShowOcrTab()
        {
            documentViewer.OcrTabPlacement = lastVisibleOcrTabPlacement;
        }

        private void ShowOcrMarkers(IDocument document)
        {
            Guard.ArgumentNotNull(document, "document");

            var documentParts = document.DocumentParts.ToList();

            if (documentParts.Any() == false)
                return;

            foreach (var ocrElement in this.Controller.ViewerData.OcrElements)
            {
                // Every confidence other than Confident is shown as MedConfident.
                var markerConfidence = ocrElement.Confidence == OcrConfidence.Confident
                    ? MarkerConfidence.Confident
                    : MarkerConfidence.MedConfident;

                var rect = GetRectFromPosition(ocrElement.Position);
                var marker = this.Controller.CreateMarker(MarkerType.Text, markerConfidence, rect, ocrElement.Header,
                    ocrElement.Value);

                var index = GetPageIndexFromPosition(ocrElement.Position);

                IDocumentPart part;
                int localIndex;

                // With one part, the OCR page number is the page within that part. With several
                // parts, the page number selects the part and the marker goes on its first page.
                // For example, with 3 parts page 1 goes to part 1, and page 3 or -1 is skipped.
                if (documentParts.Count == 1)
                {
                    part = documentParts[0];
                    localIndex = index;
                }
                else
                {
                    if (index >= documentParts.Count)
                        continue;
                    if (index < 0)
                        continue;

                    part = documentParts[index];
                    localIndex = 0;
                }

                part.AddMarker(marker, localIndex);
            }
        }

        /// <summary>
        /// An element without a position is placed on page 0.
        /// </summary>
        private static int GetPageIndexFromPosition(ViewerPosition position)
        {
            return position == null
                ? 0
                : position.Page;
        }

        /// <summary>
        /// The box is widened by 5 on every side. Left 100, Top 50, Right 200, Bottom 80 gives
        /// (95,45)-(205,85), that is 110 by 40. A null position gives Rect.Empty.
        /// </summary>
        private static Rect GetRectFromPosition(ViewerPosition position)
        {
            if (position == null)
                return Rect.Empty;

            var offset = 5.0;
            var topLeft = new Point(position.Left - offset, position.Top - offset);
            var bottomRight = new Point(position.Right + offset, position.Bottom + offset);

            return new Rect(topLeft, bottomRight);
        }

        /// <summary>
        /// The note goes only on the first document part; a null note is written as an empty
        /// string.
        /// </summary>
        private void UpdateDocumentNote(IDocument document)
        {
            Guard.ArgumentNotNull(document, "document");

            var documentPart = document.DocumentParts.FirstOrDefault();
            if (documentPart == null)
                return;

            documentPart.Note = this.Controller.DocumentNote ?? string.Empty;
        }

        #endregion

        #region [ Buchen only ]

        /// <summary>
        /// Page indexes start at 0, so on the first page nothing changes.
        /// </summary>
        private void MovePreviousPage()
        {
            var page = this.documentViewer.ActivePageIndex;
            if (page > 0)
                this.documentViewer.ActivePageIndex -= 1;
        }

        /// <summary>
        /// With no pages it returns. With 3 pages, index 2 is the last page and stays.
        /// </summary>
        private void MoveNextPage()
        {
            var pageCount = this.documentViewer.TotalPageCount;
            if (pageCount == 0)
                return;

            var page = this.documentViewer.ActivePageIndex;
            if (page < pageCount - 1)
                this.documentViewer.ActivePageIndex += 1;
        }

        #endregion

        #region [ Designer ]

        /// <summary>
        /// The designer layout is a single panel filling the control; the viewer host is added to
        /// it later in InitializeViewer.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelViewer = new Panel();
            this.SuspendLayout();
            this.panelViewer.Dock = DockStyle.Fill;
            this.panelViewer.Location = new System.Drawing.Point(0, 0);
            this.panelViewer.Name = "panelViewer";
            this.panelViewer.Size = new System.Drawing.Size(521, 395);
            this.panelViewer.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelViewer);
            this.Name = "BelegDetailView";
            this.Size = new System.Drawing.Size(521, 395);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
