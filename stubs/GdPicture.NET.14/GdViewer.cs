/*
 * Stand-in for GdPicture.NET 14: the document viewer, on a PictureBox in a scrolling control. It
 * shows the pages of an image file (each page of a TIFF) or of a PDF, whose pages Ghostscript
 * (gs) renders to images; pages are turned, zoomed (fit width, fit height, 100 %, a factor, in
 * and out by ZoomStep percent), printed and saved as one TIFF. While no licence key has been
 * accepted (LicenseManager accepts none), DisplayFromFile refuses with GenericError and loads
 * nothing, so the viewer stays empty. The designer's other settings are kept and have no effect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GdPicture14
{
  public class GdViewer : UserControl
  {
    private const double MinZoom = 0.05;
    private const double MaxZoom = 8;
    private readonly PictureBox _pageBox = new PictureBox { SizeMode = PictureBoxSizeMode.StretchImage };
    private readonly List<Image> _pages = new List<Image>();
    private DocumentType _documentType = DocumentType.DocumentTypeUnknown;
    private ViewerZoomMode _zoomMode = ViewerZoomMode.ZoomModeWidthViewer;
    private double _zoom = 1;

    public GdViewer()
    {
      AutoScroll = true;
      Controls.Add(_pageBox);
      Resize += (sender, e) => Redraw();
    }

    public int PageCount => _pages.Count;
    public int CurrentPage { get; private set; }

    public ViewerZoomMode ZoomMode
    {
      get { return _zoomMode; }
      set { _zoomMode = value; Redraw(); }
    }

    public double Zoom
    {
      get { return _zoom; }
      set { _zoom = value; Redraw(); }
    }

    public int ZoomStep { get; set; } = 25;
    public ViewerDocumentAlignment DocumentAlignment { get; set; }
    public ViewerDocumentPosition DocumentPosition { get; set; }
    public bool AllowDropFile { get; set; }
    public bool AnimateGIF { get; set; }
    public bool AnnotationDropShadow { get; set; }
    public bool ContinuousViewMode { get; set; }
    public DisplayQuality DisplayQuality { get; set; }
    public bool DisplayQualityAuto { get; set; }
    public bool EnabledProgressBar { get; set; }
    public bool EnableMenu { get; set; }
    public bool EnableMouseWheel { get; set; }
    public bool ForceScrollBars { get; set; }
    public bool ForceTemporaryMode { get; set; }
    public float Gamma { get; set; }
    public bool HQAnnotationRendering { get; set; }
    public bool IgnoreDocumentResolution { get; set; }
    public bool KeepDocumentPosition { get; set; }
    public bool LockViewer { get; set; }
    public int MagnifierHeight { get; set; }
    public int MagnifierWidth { get; set; }
    public float MagnifierZoomX { get; set; }
    public float MagnifierZoomY { get; set; }
    public MouseButton MouseButtonForMouseMode { get; set; }
    public ViewerMouseMode MouseMode { get; set; }
    public ViewerMouseWheelMode MouseWheelMode { get; set; }
    public bool PdfDisplayFormField { get; set; }
    public bool PdfEnableFileLinks { get; set; }
    public bool PdfEnableLinks { get; set; }
    public bool PdfShowDialogForPassword { get; set; }
    public Color RectBorderColor { get; set; }
    public int RectBorderSize { get; set; }
    public bool RectIsEditable { get; set; }
    public bool RegionsAreEditable { get; set; }
    public bool ScrollBars { get; set; }
    public short ScrollLargeChange { get; set; }
    public short ScrollSmallChange { get; set; }
    public bool SilentMode { get; set; }
    public bool ZoomCenterAtMousePosition { get; set; }

    public GdPictureStatus DisplayFromFile(string fileName)
    {
      CloseDocument();
      if (!LicenseManager.KeyAccepted)
      {
        return GdPictureStatus.GenericError;
      }
      try
      {
        if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
        {
          _pages.AddRange(RenderPdf(fileName));
          _documentType = DocumentType.DocumentTypePDF;
        }
        else
        {
          using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName))))
          {
            for (int page = 0; page < image.GetFrameCount(FrameDimension.Page); page++)
            {
              image.SelectActiveFrame(FrameDimension.Page, page);
              _pages.Add(new Bitmap(image));
            }
          }
          _documentType = DocumentType.DocumentTypeBitmap;
        }
      }
      catch (Exception)
      {
        CloseDocument();
        return GdPictureStatus.GenericError;
      }
      if (_pages.Count == 0)
      {
        return GdPictureStatus.GenericError;
      }
      return DisplayPage(1);
    }

    public GdPictureStatus CloseDocument()
    {
      _pageBox.Image = null;
      _pages.ForEach(page => page.Dispose());
      _pages.Clear();
      CurrentPage = 0;
      _documentType = DocumentType.DocumentTypeUnknown;
      Redraw();
      return GdPictureStatus.OK;
    }

    public DocumentType GetDocumentType() => _documentType;

    public GdPictureStatus DisplayPage(int page)
    {
      if (page < 1 || page > _pages.Count)
      {
        return GdPictureStatus.InvalidParameter;
      }
      CurrentPage = page;
      _pageBox.Image = _pages[page - 1];
      AutoScrollPosition = Point.Empty;
      Redraw();
      return GdPictureStatus.OK;
    }

    public GdPictureStatus DisplayNextPage() => DisplayPage(CurrentPage + 1);
    public GdPictureStatus DisplayPreviousPage() => DisplayPage(CurrentPage - 1);
    public GdPictureStatus DisplayFirstPage() => DisplayPage(1);
    public GdPictureStatus DisplayLastPage() => DisplayPage(_pages.Count);

    public GdPictureStatus ZoomIN() => ZoomBy(1 + ZoomStep / 100.0);
    public GdPictureStatus ZoomOUT() => ZoomBy(1 / (1 + ZoomStep / 100.0));

    /// <summary>
    /// Sizes and places the page by the zoom mode; Zoom then holds the factor in use.
    /// </summary>
    public void Redraw()
    {
      Image page = _pageBox.Image;
      if (page == null)
      {
        _pageBox.Size = Size.Empty;
        return;
      }
      Size client = ClientSize;
      switch (_zoomMode)
      {
        case ViewerZoomMode.ZoomMode100:
          _zoom = 1;
          break;
        case ViewerZoomMode.ZoomModeWidthViewer:
          _zoom = Math.Max(MinZoom, (client.Width - SystemInformation.VerticalScrollBarWidth) / (double)page.Width);
          break;
        case ViewerZoomMode.ZoomModeHeightViewer:
          _zoom = Math.Max(MinZoom, client.Height / (double)page.Height);
          break;
      }
      var size = new Size((int)(page.Width * _zoom), (int)(page.Height * _zoom));
      _pageBox.Size = size;
      _pageBox.Location = new Point(Math.Max(0, (client.Width - size.Width) / 2) + AutoScrollPosition.X,
        (DocumentAlignment == ViewerDocumentAlignment.DocumentAlignmentMiddleCenter ? Math.Max(0, (client.Height - size.Height) / 2) : 0) + AutoScrollPosition.Y);
    }

    public void PrintDialog()
    {
      if (_pages.Count == 0)
      {
        return;
      }
      using (var document = new PrintDocument())
      using (var dialog = new PrintDialog { Document = document, AllowSomePages = false })
      {
        int next = 0;
        document.PrintPage += (sender, e) =>
        {
          Image page = _pages[next++];
          Rectangle bounds = e.MarginBounds;
          double scale = Math.Min(bounds.Width / (double)page.Width, bounds.Height / (double)page.Height);
          e.Graphics.DrawImage(page, bounds.X, bounds.Y, (int)(page.Width * scale), (int)(page.Height * scale));
          e.HasMorePages = next < _pages.Count;
        };
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          document.Print();
        }
      }
    }

    /// <summary>
    /// Writes all pages into one multi-page TIFF file.
    /// </summary>
    public GdPictureStatus SaveDocumentToTIFF(string fileName, TiffCompression compression)
    {
      if (_pages.Count == 0)
      {
        return GdPictureStatus.NoPageSpecified;
      }
      ImageCodecInfo tiff = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Tiff.Guid);
      var parameters = new EncoderParameters(2);
      parameters.Param[0] = new EncoderParameter(Encoder.Compression,
        (long)(compression == TiffCompression.TiffCompressionLZW ? EncoderValue.CompressionLZW : EncoderValue.CompressionNone));
      parameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
      using (var first = new Bitmap(_pages[0]))
      {
        first.Save(fileName, tiff, parameters);
        parameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
        foreach (Image page in _pages.Skip(1))
        {
          first.SaveAdd(page, parameters);
        }
        parameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
        first.SaveAdd(parameters);
      }
      return GdPictureStatus.OK;
    }

    private GdPictureStatus ZoomBy(double factor)
    {
      if (_pageBox.Image == null || _zoom * factor < MinZoom || _zoom * factor > MaxZoom)
      {
        return GdPictureStatus.InvalidParameter;
      }
      _zoom *= factor;
      _zoomMode = ViewerZoomMode.ZoomModeCustom;
      Redraw();
      return GdPictureStatus.OK;
    }

    /// <summary>
    /// Renders every page of a PDF at 100 dpi with Ghostscript into a temporary folder and loads
    /// the pages from there.
    /// </summary>
    private static List<Image> RenderPdf(string fileName)
    {
      string folder = Path.Combine(Path.GetTempPath(), "gdviewer-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      try
      {
        // GdPicture renders PDF pages with its own engine; this stub starts an external gs program
        // from the path instead, and if it cannot be started, Process.Start throws, and
        // DisplayFromFile turns that into GenericError.
        var start = new ProcessStartInfo("gs", "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=png16m -r100 \"-sOutputFile="
          + Path.Combine(folder, "page-%05d.png") + "\" \"" + fileName + "\"")
        { UseShellExecute = false, CreateNoWindow = true };
        using (Process gs = Process.Start(start))
        {
          gs.WaitForExit();
        }
        return Directory.GetFiles(folder, "page-*.png").OrderBy(page => page, StringComparer.Ordinal)
          .Select(page => (Image)new Bitmap(new MemoryStream(File.ReadAllBytes(page)))).ToList();
      }
      finally
      {
        Directory.Delete(folder, true);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        CloseDocument();
      }
      base.Dispose(disposing);
    }
  }
}
