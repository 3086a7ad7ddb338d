/*
 * Stand-in for WPF (PresentationFramework), which Mono lacks: the base of the controls.
 */
namespace System.Windows.Controls
{
  public class Control : UIElement
  {
  }
}
