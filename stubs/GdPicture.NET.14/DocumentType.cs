/*
 * Stand-in for GdPicture.NET 14: the kinds of document a viewer shows that the program names.
 */
namespace GdPicture14
{
  public enum DocumentType
  {
    DocumentTypeUnknown,
    DocumentTypeBitmap,
    DocumentTypePDF
  }
}
