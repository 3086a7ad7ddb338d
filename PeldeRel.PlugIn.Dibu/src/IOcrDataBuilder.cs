/*
 * Derives the OCR elements for one DibuIndexData record, as a sequence.
 */
using System.Collections.Generic;

namespace PeldeRel.PlugIn.Dibu
{
  public interface IOcrDataBuilder
  {
    IEnumerable<IOcrElement> BuildOcrElements(DibuIndexData dibuIndexData);
  }
}
