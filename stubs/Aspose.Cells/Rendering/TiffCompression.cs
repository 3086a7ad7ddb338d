/*
 * Stand-in for Aspose.Cells: the TIFF compressions the program names.
 */
namespace Aspose.Cells.Rendering
{
  public enum TiffCompression
  {
    CompressionNone,
    CompressionRle,
    CompressionLZW,
    CompressionCCITT3,
    CompressionCCITT4
  }
}
