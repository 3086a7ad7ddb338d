/*
 * Loads a multi-page image and serves one page at a time, scaled to fit a target box with its
 * aspect ratio kept. FromFile fills it; the navigation methods move a zero-based page index, and
 * ResizedImage copies that page out through a memory stream and draws it onto a white 24-bit
 * bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Windows;

namespace PeldeRel.MobileClient.Business
{
  public class DisplayImageObject : IDisposable
  {
    private int _targetWidth;
    private int _targetHeight;
    private int _currentPage;
    private Image _image;
    private bool _disposed;


    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The loaded image is released on both the explicit and the finalizer path; Image.FromFile
    /// keeps the source file locked until then.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          GC.Collect();
        }
        if (_image != null)
        {
          _image.Dispose();
        }
      }
      _disposed = true;
    }

    ~DisplayImageObject()
    {
      Dispose(false);
    }

    public DisplayImageObject()
    {
      _currentPage = 0;
    }

    /// <summary>
    /// Takes the smaller of the width and height ratios so the page fits both limits, and
    /// fits the other side to it. Example: box 800x600, page 1700x2200 gives ratios 0.47 and 0.27,
    /// so the scale is 600/2200 and the width (int)463.6 = 463; the target box stays 800x600 for
    /// later calls.
    /// </summary>
    private Image DrawMeAnImage(int pageIndex)
    {
      Image gfx = Page(pageIndex);
      int srcWidth = gfx.Width;
      int srcHeight = gfx.Height;

      int width = _targetWidth;
      int height = _targetHeight;
      double scaleFactor;
      if (_targetWidth / (double)srcWidth < _targetHeight / (double)srcHeight)
      {
        scaleFactor = _targetWidth / (double)srcWidth;
        height = (int)(scaleFactor * srcHeight);
      }
      else
      {
        scaleFactor = _targetHeight / (double)srcHeight;
        width = (int)(scaleFactor * srcWidth);
      }

      Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
      bmp.SetResolution(gfx.HorizontalResolution, gfx.VerticalResolution);

      Graphics gfxOut = Graphics.FromImage(bmp);
      gfxOut.Clear(Color.White);
      gfxOut.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

      gfxOut.DrawImage(gfx,
          new Rectangle(0, 0, width, height),
          new Rectangle(0, 0, srcWidth, srcHeight),
          GraphicsUnit.Pixel);

      gfxOut.Dispose();
      _currentPage = pageIndex;
      return bmp;
    }

    public MemoryStream PageAsStream(int pageIndex)
    {
      MemoryStream stream = new MemoryStream();
      _image.SelectActiveFrame(FrameDimension.Page, pageIndex);

      _image.Save(stream, _image.RawFormat);

      return stream;
    }

    private Image Page(int pageIndex)
    {
      Image bmp;

      // The stream stays open: the image reads its data from it for as long as it lives, and a
      // memory stream holds nothing that needs releasing before then.
      MemoryStream stream = PageAsStream(pageIndex);
      bmp = Image.FromStream(stream);

      return bmp;
    }

    public static DisplayImageObject FromFile(string fileName, bool useEmbeddedColorManagement)
    {
      DisplayImageObject dso = new DisplayImageObject();
      dso._image = Image.FromFile(fileName, useEmbeddedColorManagement);

      return dso;
    }

    /// <summary>
    /// Stops at FrameCount - 1; PrevPage likewise stops at 0.
    /// </summary>
    public void NextPage()
    {
      if (_currentPage + 1 < FrameCount)
      {
        _currentPage++;
      }
    }

    public void FirstPage()
    {
      _currentPage = 0;
    }

    /// <summary>
    /// CurrentPage takes a one-based number, so assigning FrameCount selects the last zero-based
    /// index; with 5 frames the return value is 4.
    /// </summary>
    public int LastPage()
    { 
      CurrentPage = FrameCount;
      return CurrentPage;
    }

    public void PrevPage()
    {
      if (_currentPage - 1 >= 0)
      {
        _currentPage--;
      }
    }

    public Image ResizedImage
    {
      get
      {
        return DrawMeAnImage(CurrentPage);
      }
    }

    public int FrameCount
    {
      get { return _image.GetFrameCount(FrameDimension.Page); }
    }

    /// <summary>
    /// Reads back zero-based but is written one-based: assigning 3 selects index 2, and 0 or less
    /// selects the first page.
    /// </summary>
    public int CurrentPage
    {
      get
      {
        return _currentPage;
      }
      set
      {
        if (value > 0)
        {
          _currentPage = value - 1;
        }
        else
        {
          _currentPage = 0;
        }
      }
    }

    public int TargetWidth
    {
      get
      {
        return _targetWidth;
      }
      set
      {
        _targetWidth = value;
      }
    }

    public int TargetHeigth
    {
      get
      {
        return _targetHeight;
      }
      set
      {
        _targetHeight = value;
      }
    }
  }
}
