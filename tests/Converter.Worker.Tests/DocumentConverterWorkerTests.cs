/*
 * The converter's jobs on sample files made in a temporary folder: images are converted (GIF to
 * PNG, BMP to JPEG), and a TIFF image gets its thumbnail beside its conversion; JPEG and TIFF
 * images stop at the imaging library's licence, in a converter of its own application domain,
 * since the program notes a licence once per process; text, Office, mail and HTML files stop
 * where the program finds its outside libraries unlicensed; the can-convert and archive-DVD
 * answers; and the order of the checks before a conversion, licence before page limit and
 * deadline.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;
using static Converter.Worker.DocumentConverterWorker;

namespace Converter.Worker.Tests
{
  public class DocumentConverterWorkerTests
  {
    private const int NoAsposeLicence = -1;
    private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
    private readonly DocumentConverterWorker _worker = new DocumentConverterWorker();

    [Fact]
    public void ImagesAreConverted()
    {
      Assert.Equal(0, Convert(Image("scan.gif", ImageFormat.Gif), "scan.png", TargetFormat.Png));
      Assert.Equal(0, Convert(Image("scan.bmp", ImageFormat.Bmp), "scan.jpg", TargetFormat.Jpg));

      using (var png = System.Drawing.Image.FromFile(Path.Combine(_folder, "scan.png")))
      using (var jpg = System.Drawing.Image.FromFile(Path.Combine(_folder, "scan.jpg")))
      {
        Assert.Equal(ImageFormat.Png, png.RawFormat);
        Assert.Equal(new Size(120, 80), png.Size);
        Assert.Equal(ImageFormat.Jpeg, jpg.RawFormat);
      }
    }

    /// <summary>
    /// The first call of a process gets 99 from the program's licence check, which then lets later
    /// calls pass; the imaging library, with no key accepted, refuses them and writes nothing.
    /// </summary>
    [Fact]
    public void JpegAndTiffImagesStopAtTheImagingLicence()
    {
      AppDomain process = AppDomain.CreateDomain("Konverter", null, AppDomain.CurrentDomain.SetupInformation);
      try
      {
        var worker = (WorkerOfItsOwn)process.CreateInstanceAndUnwrap(typeof(WorkerOfItsOwn).Assembly.FullName, typeof(WorkerOfItsOwn).FullName);
        string tif = Image("fax.tif", ImageFormat.Tiff), jpg = Path.Combine(_folder, "fax.jpg"), pdf = Path.Combine(_folder, "photo.pdf");

        Assert.Equal(99, worker.Convert(tif, jpg, TargetFormat.Jpg));
        Assert.Equal(1, worker.Convert(Image("photo.jpg", ImageFormat.Jpeg), pdf, TargetFormat.Pdf));
        Assert.Equal(31, worker.Convert(tif, jpg, TargetFormat.Jpg));
        Assert.False(File.Exists(jpg));
        Assert.Equal(0, new FileInfo(pdf).Length);
      }
      finally
      {
        AppDomain.Unload(process);
      }
    }

    [Fact]
    public void ATiffImageGetsItsThumbnailBesideTheConversion()
    {
      string info = "", thumbnail = Path.Combine(_folder, "fax-klein.jpg");
      int pages = 0, thumbRes, convRes;
      _worker.ConvertFileAndCreateThumbnail(out thumbRes, out convRes, new FileInfo(Image("fax.tif", ImageFormat.Tiff)), new FileInfo(Path.Combine(_folder, "fax.jpg")),
        TargetFormat.Jpg, ref info, ref pages, 300, 20000, 200, new FileInfo(thumbnail), 60, 40, 80);

      Assert.Equal(0, thumbRes);
      using (var jpg = System.Drawing.Image.FromFile(thumbnail))
      {
        Assert.Equal(new Size(60, 40), jpg.Size);
      }
    }

    /// <summary>
    /// A PNG image goes to PDF the way a JPEG image does, so here it stops at the imaging library's
    /// licence (status 1, an empty file) as well.
    /// </summary>
    [Fact]
    public void PngImagesGoToPdfLikeJpegImages()
    {
      Assert.Equal(1, Convert(Image("logo.png", ImageFormat.Png), "logo.pdf", TargetFormat.Pdf));
      Assert.Equal(0, new FileInfo(Path.Combine(_folder, "logo.pdf")).Length);
    }

    [Fact]
    public void TextOfficeMailAndHtmlFilesStopAtTheUnlicensedLibraries()
    {
      Assert.Equal(NoAsposeLicence, Convert(Text("note.txt", "Rückruf"), "note.pdf", TargetFormat.Pdf));
      Assert.Equal(NoAsposeLicence, Convert(Text("letter.docx", "PK"), "letter.tif", TargetFormat.Tif));
      Assert.Equal(NoAsposeLicence, Convert(Text("sheet.xlsx", "PK"), "sheet.pdf", TargetFormat.Pdf));
      Assert.Equal(NoAsposeLicence, Convert(Text("slides.pptx", "PK"), "slides.pdf", TargetFormat.Pdf));
      Assert.Equal(NoAsposeLicence, Convert(Text("mail.eml", "Subject: Termin\r\n\r\nBis morgen"), "mail.pdf", TargetFormat.Pdf));
      Assert.Equal(52, Convert(Text("page.html", "<html><body>Hallo</body></html>"), "page.pdf", TargetFormat.Pdf));
      Assert.Empty(Directory.GetFiles(_folder, "*.pdf"));
      Assert.Empty(Directory.GetFiles(_folder, "*.tif"));
    }

    [Fact]
    public void CanConvertAndArchiveDvdAnswers()
    {
      Assert.Equal(0, _worker.CanConvert(new FileInfo("a.docx"), TargetFormat.Tif));
      Assert.Equal(0, _worker.CanConvert(new FileInfo("a.msg"), TargetFormat.PdfOhneAttach));
      Assert.Equal(12, _worker.CanConvert(new FileInfo("a.doc"), TargetFormat.PdfOhneAttach));
      Assert.Equal(12, _worker.CanConvert(new FileInfo("a.pdf"), TargetFormat.Pdf));
      Assert.Equal(0, _worker.CanConvert(new FileInfo("a.gif"), TargetFormat.Png));
      Assert.Equal(2, _worker.CanConvert(new FileInfo("a.xyz"), TargetFormat.Pdf));
      Assert.True(CanCreateThumbnail(new FileInfo("a.png")));
      Assert.False(CanCreateThumbnail(new FileInfo("a.jpg")));
      Assert.True(CanConvertAndCreateThumbnail(new FileInfo("a.pdf"), TargetFormat.Xps));
      Assert.False(CanConvertAndCreateThumbnail(new FileInfo("a.pdf"), TargetFormat.Jpg));

      string info = "", outStub = Path.Combine(_folder, "dvd");
      int pages = 0;
      Assert.Equal(101, _worker.ConvertFile_Archiv_DVD(new FileInfo(Image("photo.jpg", ImageFormat.Jpeg)), ref outStub, ref info, ref pages, 10, 20000, 200, null));
      Assert.Equal(102, _worker.ConvertFile_Archiv_DVD(new FileInfo("a.xyz"), ref outStub, ref info, ref pages, 10, 20000, 200, null));
    }

    [Fact]
    public void TheLicenceIsCheckedBeforeThePageLimitAndTheDeadline()
    {
      Assert.Equal(NoAsposeLicence, Convert(Text("scan.pdf", "%PDF-1.4"), "scan.tif", TargetFormat.Tif, maxPages: 0, timeout: 0));
    }

    private int Convert(string source, string target, TargetFormat format, int maxPages = 300, int timeout = 20000)
    {
      string info = "";
      int pages = 0;
      return _worker.ConvertFile(new FileInfo(source), new FileInfo(Path.Combine(_folder, target)), format, ref info, ref pages, maxPages, timeout, 200);
    }

    private string Image(string name, ImageFormat format)
    {
      string file = Path.Combine(_folder, name);
      using (var bitmap = new Bitmap(120, 80))
      {
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
          graphics.Clear(Color.White);
          graphics.FillEllipse(Brushes.DarkGreen, 10, 10, 60, 40);
        }
        bitmap.Save(file, format);
      }
      return file;
    }

    private string Text(string name, string content)
    {
      string file = Path.Combine(_folder, name);
      File.WriteAllText(file, content);
      return file;
    }

    /// <summary>
    /// A converter in another application domain, whose licence notes start afresh.
    /// </summary>
    public class WorkerOfItsOwn : MarshalByRefObject
    {
      public int Convert(string source, string target, TargetFormat format)
      {
        string info = "";
        int pages = 0;
        return new DocumentConverterWorker().ConvertFile(new FileInfo(source), new FileInfo(target), format, ref info, ref pages, 300, 20000, 200);
      }
    }
  }
}
