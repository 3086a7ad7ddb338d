/*
 * Stand-in for WPF input (PresentationCore), which Mono lacks: the keyboard's state, read from
 * Windows Forms; the stand-in knows the modifier keys (Ctrl, Shift, Alt) only.
 */
using System.Windows.Forms;

namespace System.Windows.Input
{
  public static class Keyboard
  {
    public static bool IsKeyDown(Key key)
    {
      Keys modifiers = Control.ModifierKeys;
      switch (key)
      {
        case Key.LeftCtrl:
        case Key.RightCtrl:
          return (modifiers & Keys.Control) != 0;
        case Key.LeftShift:
        case Key.RightShift:
          return (modifiers & Keys.Shift) != 0;
        case Key.LeftAlt:
        case Key.RightAlt:
          return (modifiers & Keys.Alt) != 0;
        default:
          return false;
      }
    }
  }
}
