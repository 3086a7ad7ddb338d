/*
 * Stand-in for Infragistics.Win: the text trimmings the program names.
 */
namespace Infragistics.Win
{
  public enum TextTrimming
  {
    Default,
    EllipsisCharacter
  }
}
