/*
 * Keys for the receipt detail and overview views, under a prefix without the PlugIn segment.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class SmartPartKeys
  {
    public const string BelegDetailView = "PeldeRel.Dibu.BelegDetail";

    public const string BelegUebersichtView = "PeldeRel.Dibu.BelegUebersicht";
  }
}
