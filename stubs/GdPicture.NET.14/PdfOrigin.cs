/*
 * Stand-in for GdPicture.NET 14: the origins of PDF drawing that the program names.
 */
namespace GdPicture14
{
  public enum PdfOrigin
  {
    PdfOriginTopLeft
  }
}
