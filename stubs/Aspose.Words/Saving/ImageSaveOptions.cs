/*
 * Stand-in for Aspose.Words: options of saving a document as images (TIFF compression, pixel
 * format); plain data.
 */
namespace Aspose.Words.Saving
{
  public class ImageSaveOptions : SaveOptions
  {
    public ImageSaveOptions(SaveFormat saveFormat)
    {
      SaveFormat = saveFormat;
    }

    public SaveFormat SaveFormat { get; }
    public TiffCompression TiffCompression { get; set; }
    public ImagePixelFormat PixelFormat { get; set; }
  }
}
