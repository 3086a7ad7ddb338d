/*
 * Stand-in for WPF (PresentationFramework), which Mono lacks: a control that shows one content.
 * A stand-in control gives a Windows Forms control as its content, which the element host shows.
 */
namespace System.Windows.Controls
{
  public class ContentControl : Control
  {
    public object Content { get; set; }
  }
}
