/*
 * Stand-in for GdPicture.NET 14: the mouse buttons of the viewer that the program names.
 */
namespace GdPicture14
{
  public enum MouseButton
  {
    MouseButtonLeft
  }
}
