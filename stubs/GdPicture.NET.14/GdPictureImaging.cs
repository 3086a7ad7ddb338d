/*
 * Stand-in for GdPicture.NET 14: image handling on System.Drawing: images are loaded from a file,
 * stream or byte array and named by a number, their pages counted and selected, and saved as
 * JPEG, PNG or (through PDFsharp) as a PDF of one page. While no licence key has been accepted
 * (LicenseManager accepts none), loading gives no image (0) and saving refuses with GenericError,
 * so nothing is read or written. Calls that the program makes only on an image loaded under a
 * licence are not rebuilt and throw. The images belong to the process, not to this object: each
 * stays until ReleaseGdPictureImage, and Dispose has nothing of its own to release.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace GdPicture14
{
  public class GdPictureImaging : IDisposable
  {
    public int CreateGdPictureImageFromByteArray(byte[] data)
    {
      return data == null ? 0 : CreateGdPictureImageFromStream(new MemoryStream(data));
    }

    public int CreateGdPictureImageFromStream(Stream stream)
    {
      if (!LicenseManager.KeyAccepted)
      {
        return 0;
      }
      try
      {
        return ImageStore.Add(Image.FromStream(stream));
      }
      catch (ArgumentException)
      {
        return 0;
      }
    }

    public int CreateGdPictureImageFromFile(string fileName)
    {
      try
      {
        return CreateGdPictureImageFromStream(new MemoryStream(File.ReadAllBytes(fileName)));
      }
      catch (IOException)
      {
        return 0;
      }
    }

    public GdPictureStatus ReleaseGdPictureImage(int imageId)
    {
      return ImageStore.Remove(imageId) ? GdPictureStatus.OK : GdPictureStatus.InvalidParameter;
    }

    public int GetPageCount(int imageId)
    {
      Image image = ImageStore.Get(imageId);
      return image == null ? 0 : image.GetFrameCount(FrameDimension.Page);
    }

    public int TiffGetPageCount(int imageId)
    {
      return GetPageCount(imageId);
    }

    public GdPictureStatus TiffSelectPage(int imageId, int page)
    {
      Image image = ImageStore.Get(imageId);
      if (image == null || page < 1 || page > GetPageCount(imageId))
      {
        return GdPictureStatus.InvalidParameter;
      }
      image.SelectActiveFrame(FrameDimension.Page, page - 1);
      return GdPictureStatus.OK;
    }

    public float GetWidthInches(int imageId)
    {
      Image image = ImageStore.Get(imageId);
      return image == null ? 0 : image.Width / image.HorizontalResolution;
    }

    public float GetHeightInches(int imageId)
    {
      Image image = ImageStore.Get(imageId);
      return image == null ? 0 : image.Height / image.VerticalResolution;
    }

    public GdPictureStatus SaveAsJPEG(int imageId, string fileName)
    {
      return Save(imageId, fileName, ImageFormat.Jpeg);
    }

    public GdPictureStatus SaveAsPNG(int imageId, string fileName)
    {
      return Save(imageId, fileName, ImageFormat.Png);
    }

    public GdPictureStatus ConvertTo24BppRGB(int imageId)
    {
      throw new NotSupportedException("GdPicture stand-in: ConvertTo24BppRGB is not rebuilt.");
    }

    public GdPictureStatus GifCreateMultiFrameFromGdPictureImage(int imageId)
    {
      throw new NotSupportedException("GdPicture stand-in: GifCreateMultiFrameFromGdPictureImage is not rebuilt.");
    }

    /// <summary>
    /// Writes the image's current page as a one-page PDF whose page has the image's size at its
    /// resolution (96 dpi when the image has none), as a JPEG image; the PDF/A flag is not honoured.
    /// </summary>
    public GdPictureStatus SaveAsPDF(int imageId, Stream stream, bool pdfA, string title, string author, string subject, string keywords, string creator)
    {
      if (!LicenseManager.KeyAccepted)
      {
        return GdPictureStatus.GenericError;
      }
      Image image = ImageStore.Get(imageId);
      if (image == null)
      {
        return GdPictureStatus.InvalidParameter;
      }
      var page = new MemoryStream();
      using (var frame = new Bitmap(image))
      {
        frame.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, image.VerticalResolution > 0 ? image.VerticalResolution : 96);
        // JPEG goes into the PDF as it is, and nothing is compressed: PDFsharp's Flate streams
        // fail their checksum when it runs on Mono.
        var quality = new EncoderParameters(1);
        quality.Param[0] = new EncoderParameter(Encoder.Quality, 95L);
        frame.Save(page, ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid), quality);
      }
      page.Position = 0;
      using (var document = new PdfDocument())
      using (XImage pageImage = XImage.FromStream(page))
      {
        document.Options.CompressContentStreams = false;
        document.Info.Title = title;
        document.Info.Author = author;
        document.Info.Subject = subject;
        document.Info.Keywords = keywords;
        document.Info.Creator = creator;
        PdfPage pdfPage = document.AddPage();
        pdfPage.Width = XUnit.FromPoint(pageImage.PointWidth);
        pdfPage.Height = XUnit.FromPoint(pageImage.PointHeight);
        using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
        {
          graphics.DrawImage(pageImage, 0, 0, pageImage.PointWidth, pageImage.PointHeight);
        }
        document.Save(stream, false);
      }
      return GdPictureStatus.OK;
    }

    public void Dispose()
    {
    }

    private static GdPictureStatus Save(int imageId, string fileName, ImageFormat format)
    {
      if (!LicenseManager.KeyAccepted)
      {
        return GdPictureStatus.GenericError;
      }
      Image image = ImageStore.Get(imageId);
      if (image == null)
      {
        return GdPictureStatus.InvalidParameter;
      }
      try
      {
        using (var frame = new Bitmap(image))
        {
          frame.Save(fileName, format);
        }
        return GdPictureStatus.OK;
      }
      catch (Exception)
      {
        return GdPictureStatus.GenericError;
      }
    }
  }
}
