/*
 * Command identifiers for receipt stack booking, settings, linking to a booking, marking as booked
 * and document properties, all strings under one common prefix, so each command is found by its
 * full key.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class CommandKeys
  {
    public const string BelegstapelBuchen = "PeldeRel.PlugIn.Dibu.Commands.BelegstapelBuchen";

    /// <summary>
    /// Beside the plain BelegstapelBuchen key, separate Inactive and Active variants exist as
    /// distinct command identifiers.
    /// </summary>
    public const string BelegstapelBuchenInactive = "PeldeRel.PlugIn.Dibu.Commands.BelegstapelBuchenInactive";

    public const string BelegstapelBuchenActive = "PeldeRel.PlugIn.Dibu.Commands.BelegstapelBuchenActive";

    public const string Einstellungen = "PeldeRel.PlugIn.Dibu.Commands.Einstellungen";

    public const string MitBuchungVerbinden = "PeldeRel.PlugIn.Dibu.Commands.MitBuchungVerbinden";

    public const string AlsGebuchtMarkieren = "PeldeRel.PlugIn.Dibu.Commands.AlsGebuchtMarkieren";

    public const string DokumentEigenschaften = "PeldeRel.PlugIn.Dibu.Commands.DokumentEigenschaften";
  }
}
