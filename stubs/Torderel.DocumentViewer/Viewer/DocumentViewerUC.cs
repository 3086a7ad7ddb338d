/*
 * Stand-in for the document viewer's control (see IDocumentViewerUC): a WPF user control whose
 * content is the Windows Forms surface that shows it (ViewerSurface). It holds the documents, the
 * active document and page, and the settings of its panes; every change redraws the surface on its
 * own thread. Asking for the next or previous document raises the request events when moving is
 * always enabled, else it moves through the documents itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Viewer
{
    public sealed class DocumentViewerUC : System.Windows.Controls.UserControl, IDocumentViewerUC
    {
        private readonly ViewerSurface surface;
        private ObservableCollection<IDocument> documents;
        private Document activeDocument;
        private int activePageIndex;
        private TabPlacement ocrTabPlacement = TabPlacement.TabControlRight;

        public DocumentViewerUC()
        {
            surface = new ViewerSurface(this);
            Content = surface;
        }

        public event EventHandler NextDocumentRequested;

        public event EventHandler PreviousDocumentRequested;

        public UIElement UserControl => this;

        public ObservableCollection<IDocument> Documents
        {
            get { return documents; }
            set
            {
                documents = value;
                if (activeDocument != null && (documents == null || !documents.Contains(activeDocument)))
                    ActiveDocument = null;
                surface.Redraw();
            }
        }

        public IDocument ActiveDocument
        {
            get { return activeDocument; }
            set
            {
                if (activeDocument != null)
                    foreach (DocumentPart part in activeDocument.Parts)
                        part.Changed -= OnPartChanged;
                activeDocument = (Document)value;
                activePageIndex = 0;
                if (activeDocument != null)
                    foreach (DocumentPart part in activeDocument.Parts)
                        part.Changed += OnPartChanged;
                surface.Redraw();
            }
        }

        public int ActivePageIndex
        {
            get { return activePageIndex; }
            set
            {
                activePageIndex = value;
                surface.Redraw();
            }
        }

        public int TotalPageCount => activeDocument?.PageCount ?? 0;

        public TabPlacement ThumbnailTabPlacement { get; set; }

        public TabPlacement RechnungTabPlacement { get; set; }

        public TabPlacement OcrTabPlacement
        {
            get { return ocrTabPlacement; }
            set
            {
                ocrTabPlacement = value;
                surface.Redraw();
            }
        }

        public Visibility StatusBarVisibility { get; set; }

        public Visibility DocumentNavigatorVisibility { get; set; }

        public Visibility DocumentNavigatorDocumentNumberVisibility { get; set; }

        public bool IsNoteEditEnabled { get; set; }

        public int MaxLengthOfNote { get; set; }

        public bool IsStempelConfigurationEnabled { get; set; }

        public bool IsMagnifierEnabled { get; set; }

        public bool ShowPagesOfAttachments { get; set; }

        public bool IsMoveToNextDocumentAlwaysEnabled { get; set; }

        public bool IsMoveToPreviousDocumentAlwaysEnabled { get; set; }

        public void AddMenuEntry(string text, string hint, BitmapImage image, bool isEnabled, Action<UIElement> onClick, MenuType menuType)
        {
            surface.AddEntry(text, hint, image?.ToBitmap(), isEnabled, () => onClick(this));
        }

        /// <summary>The part and its page that the active page index names; null part when there is none.</summary>
        internal Tuple<DocumentPart, int> ActivePage
        {
            get
            {
                int index = activePageIndex;
                foreach (DocumentPart part in activeDocument?.Parts ?? Enumerable.Empty<DocumentPart>())
                {
                    if (index < part.PageCount)
                        return Tuple.Create(part, index);
                    index -= part.PageCount;
                }
                return Tuple.Create<DocumentPart, int>(null, 0);
            }
        }

        internal void MoveDocument(int step)
        {
            bool always = step > 0 ? IsMoveToNextDocumentAlwaysEnabled : IsMoveToPreviousDocumentAlwaysEnabled;
            if (always)
            {
                (step > 0 ? NextDocumentRequested : PreviousDocumentRequested)?.Invoke(this, EventArgs.Empty);
                return;
            }
            int index = documents == null ? -1 : documents.IndexOf(activeDocument) + step;
            if (index >= 0 && index < documents.Count)
                ActiveDocument = documents[index];
        }

        internal void MovePage(int step)
        {
            int index = activePageIndex + step;
            if (index >= 0 && index < TotalPageCount)
                ActivePageIndex = index;
        }

        internal void RaiseKeyUp(Key key)
        {
            OnKeyUp(new KeyEventArgs(key));
        }

        private void OnPartChanged(object sender, EventArgs e)
        {
            surface.Redraw();
        }
    }
}
