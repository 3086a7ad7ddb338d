/*
 * Trace category for the add-on, equal to its root namespace name.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class TraceCategories
  {
    public const string Default = "PeldeRel.PlugIn.Dibu";
  }
}
