/*
 * Stand-in for GdPicture.NET 14: the alignments of the page in the viewer that the program names.
 */
namespace GdPicture14
{
  public enum ViewerDocumentAlignment
  {
    DocumentAlignmentTopCenter,
    DocumentAlignmentMiddleCenter
  }
}
