/*
 * Stand-in for WPF (PresentationCore), which Mono lacks: whether an element is shown, hidden with
 * its room kept, or left out of the layout.
 */
namespace System.Windows
{
  public enum Visibility
  {
    Visible = 0,
    Hidden = 1,
    Collapsed = 2
  }
}
