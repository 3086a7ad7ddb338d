/*
 * Stand-in for the document viewer: one file of a document (see IDocumentPart). An image file has
 * a page per frame (the pages of a TIFF); any other file counts as one page, which the viewer shows
 * by its name. The markers are kept per page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;

namespace Torderel.DocumentViewer.Viewer
{
    internal sealed class DocumentPart : IDocumentPart
    {
        private readonly Dictionary<int, List<IMarker>> markers = new Dictionary<int, List<IMarker>>();
        private int pageCount = -1;

        public DocumentPart(FileDefinition file)
        {
            File = file;
        }

        public event EventHandler Changed;

        public FileDefinition File { get; }

        public string Path => File.FileUrl.LocalPath;

        public string Note
        {
            get { return note; }
            set
            {
                note = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        private string note;

        public int PageCount
        {
            get
            {
                if (pageCount < 0)
                {
                    pageCount = 1;
                    if (File.FileType == FileType.Image && System.IO.File.Exists(Path))
                    {
                        using (Image image = Image.FromFile(Path))
                            pageCount = Math.Max(1, image.GetFrameCount(FrameDimension.Page));
                    }
                }
                return pageCount;
            }
        }

        public void AddMarker(IMarker marker, int pageIndex)
        {
            List<IMarker> page;
            if (!markers.TryGetValue(pageIndex, out page))
                markers[pageIndex] = page = new List<IMarker>();
            page.Add(marker);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IList<IMarker> MarkersOf(int pageIndex)
        {
            List<IMarker> page;
            return markers.TryGetValue(pageIndex, out page) ? page : new List<IMarker>();
        }

        /// <summary>The page as an image; null for a file that is no image.</summary>
        public Bitmap RenderPage(int pageIndex)
        {
            if (File.FileType != FileType.Image || !System.IO.File.Exists(Path))
                return null;
            using (Image image = Image.FromFile(Path))
            {
                if (pageIndex > 0)
                    image.SelectActiveFrame(FrameDimension.Page, pageIndex);
                return new Bitmap(image);
            }
        }
    }
}
