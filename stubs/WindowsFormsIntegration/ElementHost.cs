/*
 * Stand-in for WPF's Windows Forms integration (WindowsFormsIntegration), which Mono lacks: the
 * Windows Forms control that hosts a WPF element. WPF's rendering is not rebuilt: the host shows
 * the content of a content control when that content is a Windows Forms control (as the stand-in
 * WPF controls give it), filling the host.
 */
using System.Windows.Controls;

namespace System.Windows.Forms.Integration
{
  public class ElementHost : Control
  {
    private UIElement _child;

    public UIElement Child
    {
      get { return _child; }
      set
      {
        _child = value;
        Controls.Clear();
        var surface = (value as ContentControl)?.Content as Control;
        if (surface != null)
        {
          surface.Dock = DockStyle.Fill;
          Controls.Add(surface);
        }
      }
    }
  }
}
