/*
 * Stand-in for Aspose.Words: the TIFF compressions the program names.
 */
namespace Aspose.Words.Saving
{
  public enum TiffCompression
  {
    None,
    Rle,
    Lzw,
    Ccitt3,
    Ccitt4
  }
}
