/*
 * Stand-in for Infragistics.Win: the gradient alignments the program names.
 */
namespace Infragistics.Win
{
  public enum GradientAlignment
  {
    Default,
    Element
  }
}
