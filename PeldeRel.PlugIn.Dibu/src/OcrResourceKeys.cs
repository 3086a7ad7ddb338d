/*
 * Resource keys for the header captions of OCR elements, one key per recognized field, all under
 * the OcrElementHeaders prefix.
 */
namespace PeldeRel.PlugIn.Dibu
{
  public static class OcrResourceKeys
  {
    public const string Belegnummer = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Belegnummer";
    public const string Belegdatum = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Belegdatum";
    public const string Betrag = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Betrag";
    /// <summary>
    /// BetragGutschrift has its own key apart from Betrag, so each of the two gets a separate
    /// caption.
    /// </summary>
    public const string BetragGutschrift = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.BetragGutschrift";
    public const string BuGegenkonto = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.BuGegenkonto";
    public const string Konto = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Konto";
    public const string Buchungstext = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Buchungstext";
    /// <summary>
    /// Kost1 and Kost2 are two distinct keys that differ only in their final digit.
    /// </summary>
    public const string Kost1 = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Kost1";
    public const string Kost2 = "PeldeRel.PlugIn.Dibu.OcrElementHeaders.Kost2";
  }
}
