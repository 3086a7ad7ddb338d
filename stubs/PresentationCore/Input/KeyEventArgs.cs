/*
 * Stand-in for WPF input (PresentationCore), which Mono lacks: the data of a key event, the key.
 */
namespace System.Windows.Input
{
  public class KeyEventArgs : EventArgs
  {
    public KeyEventArgs(Key key)
    {
      Key = key;
    }

    public Key Key { get; }
  }
}
