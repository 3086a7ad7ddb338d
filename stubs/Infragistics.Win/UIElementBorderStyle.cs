/*
 * Stand-in for Infragistics.Win: the border styles the program names.
 */
namespace Infragistics.Win
{
  public enum UIElementBorderStyle
  {
    Default,
    None,
    Solid,
    Dotted
  }
}
