/*
 * Stand-in for GdPicture.NET 14: a PDF being built or read. The program uses it only past its
 * licence check, and no licence key is accepted here (LicenseManager), so it does no work and is
 * not rebuilt: every call throws, but Dispose, which has no document to close.
 */
using System;
using System.IO;

namespace GdPicture14
{
  public class GdPicturePDF : IDisposable
  {
    private static Exception NotRebuilt()
    {
      return new NotSupportedException("GdPicture stand-in: GdPicturePDF is not rebuilt.");
    }

    public GdPictureStatus NewPDF() { throw NotRebuilt(); }
    public GdPictureStatus LoadFromFile(string fileName, bool loadInMemory) { throw NotRebuilt(); }
    public GdPictureStatus LoadFromStream(Stream stream) { throw NotRebuilt(); }
    public GdPictureStatus SaveToStream(Stream stream) { throw NotRebuilt(); }
    public GdPictureStatus CloseDocument() { throw NotRebuilt(); }
    public GdPictureStatus SelectPage(int page) { throw NotRebuilt(); }
    public int RenderPageToGdPictureImageEx(float dpi, bool renderFormFields) { throw NotRebuilt(); }
    public string AddImageFromGdPictureImage(int imageId, bool imageMask, bool drawImage) { throw NotRebuilt(); }
    public GdPictureStatus SetMeasurementUnit(PdfMeasurementUnit unit) { throw NotRebuilt(); }
    public GdPictureStatus SetOrigin(PdfOrigin origin) { throw NotRebuilt(); }
    public GdPictureStatus InsertPage(float width, float height, int position) { throw NotRebuilt(); }
    public GdPictureStatus DrawImage(string imageResourceName, float dstX, float dstY, float width, float height) { throw NotRebuilt(); }
    public void Dispose() { }
  }
}
