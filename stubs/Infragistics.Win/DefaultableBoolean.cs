/*
 * Stand-in for Infragistics.Win: a setting that is on, off or left to its default.
 */
namespace Infragistics.Win
{
  public enum DefaultableBoolean
  {
    Default,
    True,
    False
  }
}
