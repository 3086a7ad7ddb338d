/*
 * Stand-in for WPF (PresentationFramework), which Mono lacks: a control made of other content.
 */
namespace System.Windows.Controls
{
  public class UserControl : ContentControl
  {
  }
}
