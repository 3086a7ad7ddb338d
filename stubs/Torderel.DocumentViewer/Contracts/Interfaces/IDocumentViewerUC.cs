/*
 * Stand-in for the document viewer's control (Torderel.DocumentViewer.Contracts.Interfaces
 * .IDocumentViewerUC): the documents it shows, the active document and page, the look of its
 * panes and bars, its menu entries and its requests for the next or previous document.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Torderel.DocumentViewer.Contracts.Controls.Enums;
using Torderel.DocumentViewer.Contracts.Enums;

namespace Torderel.DocumentViewer.Contracts.Interfaces
{
    public interface IDocumentViewerUC
    {
        event EventHandler NextDocumentRequested;

        event EventHandler PreviousDocumentRequested;

        UIElement UserControl { get; }

        ObservableCollection<IDocument> Documents { get; set; }

        IDocument ActiveDocument { get; set; }

        int ActivePageIndex { get; set; }

        int TotalPageCount { get; }

        TabPlacement ThumbnailTabPlacement { get; set; }

        TabPlacement RechnungTabPlacement { get; set; }

        TabPlacement OcrTabPlacement { get; set; }

        Visibility StatusBarVisibility { get; set; }

        Visibility DocumentNavigatorVisibility { get; set; }

        Visibility DocumentNavigatorDocumentNumberVisibility { get; set; }

        bool IsNoteEditEnabled { get; set; }

        int MaxLengthOfNote { get; set; }

        bool IsStempelConfigurationEnabled { get; set; }

        bool IsMagnifierEnabled { get; set; }

        bool ShowPagesOfAttachments { get; set; }

        bool IsMoveToNextDocumentAlwaysEnabled { get; set; }

        bool IsMoveToPreviousDocumentAlwaysEnabled { get; set; }

        void AddMenuEntry(string text, string hint, BitmapImage image, bool isEnabled, Action<UIElement> onClick, MenuType menuType);
    }
}
