/*
 * Keys for shared state entries: the viewer data and a list failure entry.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class StateKeys
  {
    public const string ViewerData = "PeldeRel.Dibu.ViewerData";

    public const string ShowListFailure = "PeldeRel.Dibu.ShowListFailure";
  }
}
