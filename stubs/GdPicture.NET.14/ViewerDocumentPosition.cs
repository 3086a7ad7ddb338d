/*
 * Stand-in for GdPicture.NET 14: the positions of the page in the viewer that the program names.
 */
namespace GdPicture14
{
  public enum ViewerDocumentPosition
  {
    DocumentPositionMiddleCenter
  }
}
