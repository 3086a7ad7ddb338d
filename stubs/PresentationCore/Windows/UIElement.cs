/*
 * Stand-in for WPF (PresentationCore), which Mono lacks: the base of the elements of a user
 * interface, with its visibility and the key-up event. WPF's rendering is not rebuilt; a stand-in
 * element shows itself through what hosts it (see the WindowsFormsIntegration stand-in).
 */
using System.Windows.Input;

namespace System.Windows
{
  public class UIElement
  {
    public event KeyEventHandler KeyUp;

    public Visibility Visibility { get; set; }

    protected virtual void OnKeyUp(KeyEventArgs e)
    {
      KeyUp?.Invoke(this, e);
    }
  }
}
