/*
 * Stand-in for Aspose.PDF: the TIFF compressions the program names.
 */
namespace Aspose.Pdf.Devices
{
  public enum CompressionType
  {
    None,
    RLE,
    LZW,
    CCITT3,
    CCITT4
  }
}
