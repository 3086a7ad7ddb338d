/*
 * Reads import records from a path and returns them as a sequence of DibuImportData.
 */
using System.Collections.Generic;

namespace PeldeRel.PlugIn.Dibu
{
  public interface IImportDataReader
  {
    IEnumerable<DibuImportData> ReadImportData(string path);
  }
}
