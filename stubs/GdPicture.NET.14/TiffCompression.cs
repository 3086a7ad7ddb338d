/*
 * Stand-in for GdPicture.NET 14: the TIFF compressions that the program names.
 */
namespace GdPicture14
{
  public enum TiffCompression
  {
    TiffCompressionNone,
    TiffCompressionLZW
  }
}
