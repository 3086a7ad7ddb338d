/*
 * Stand-in for GdPicture.NET 14: the mouse wheel modes of the viewer that the program names.
 */
namespace GdPicture14
{
  public enum ViewerMouseWheelMode
  {
    MouseWheelModeZoom
  }
}
