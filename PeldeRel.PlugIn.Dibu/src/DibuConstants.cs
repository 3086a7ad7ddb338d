/*
 * Holds the one short name constant used for links, fixed at compile time.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class DibuConstants
  {
    public const string LinkShortName = "DDMS";
  }
}
