/*
 * Stand-in for GdPicture.NET 14: the display qualities of the viewer that the program names.
 */
namespace GdPicture14
{
  public enum DisplayQuality
  {
    DisplayQualityBicubic
  }
}
