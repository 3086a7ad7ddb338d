/*
 * Stand-in for WPF input (PresentationCore), which Mono lacks: the handler of a key event.
 */
namespace System.Windows.Input
{
  public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}
