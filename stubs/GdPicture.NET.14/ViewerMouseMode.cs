/*
 * Stand-in for GdPicture.NET 14: the mouse modes of the viewer that the program names.
 */
namespace GdPicture14
{
  public enum ViewerMouseMode
  {
    MouseModePan
  }
}
