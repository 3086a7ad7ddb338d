/*
 * Stand-in for Aspose.Slides: the formats a presentation is saved in that the program names.
 */
namespace Aspose.Slides.Export
{
  public enum SaveFormat
  {
    Pdf,
    Xps,
    Tiff,
    Potx
  }
}
