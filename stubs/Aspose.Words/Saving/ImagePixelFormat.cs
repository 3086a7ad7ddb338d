/*
 * Stand-in for Aspose.Words: the pixel formats of saved images that the program names.
 */
namespace Aspose.Words.Saving
{
  public enum ImagePixelFormat
  {
    Format24BppRgb
  }
}
