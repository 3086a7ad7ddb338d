/*
 * Keys for the overview command bar host and its standard toolbar, whose key extends the host key.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class CommandBarKeys
  {
    public const string HostBlueprintUebersicht = "PeldeRel.PlugIn.Dibu.CommandBarHost.Uebersicht";

    public const string StandardToolBarUebersicht = "PeldeRel.PlugIn.Dibu.CommandBarHost.Uebersicht.StandardToolBar";
  }
}
