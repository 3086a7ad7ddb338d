/*
 * Read-only viewer payload: an id, a note and the OCR elements to display.
 */
using System.Collections.Generic;

namespace PeldeRel.PlugIn.Dibu
{
  public interface IDibuViewerData
  {
    string Id { get; }
    string Notiz { get; }
    IEnumerable<IOcrElement> OcrElements { get; }
  }
}
