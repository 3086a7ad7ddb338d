/*
 * Stand-in for Infragistics.Win: the header styles the program names.
 */
namespace Infragistics.Win
{
  public enum HeaderStyle
  {
    Default,
    WindowsXPCommand
  }
}
