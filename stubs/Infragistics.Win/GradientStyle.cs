/*
 * Stand-in for Infragistics.Win: the gradient styles the program names.
 */
namespace Infragistics.Win
{
  public enum GradientStyle
  {
    None,
    Vertical,
    Horizontal
  }
}
