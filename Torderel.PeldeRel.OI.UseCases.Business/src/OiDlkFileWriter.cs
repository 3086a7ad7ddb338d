/*
 * Writes a two-line shortcut file in the internet-shortcut INI layout, whose URL points at the
 * unique DMS id of a root document. All arguments are checked before anything is written, so an
 * invalid call leaves no file behind.
 */
using System;
using System.IO;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using static Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;

namespace Torderel.PeldeRel.OI.UseCases.Business
{
  /// <summary>
  /// static helper-class which writes DMS-link for current downloaded root-document as DLK-file into given download-location
  /// </summary>
  internal static class OiDlkFileWriter
  {
    #region Methods

    /// <summary>
    /// writes DLK-link to local resource-folder
    /// </summary>
    /// <param name="rootDocument">root-document to be written to DLK-file</param>
    /// <param name="dlkFileName">file-name which indicates a file</param>
    internal static void WriteDlkLink(IDmsDocument rootDocument, string dlkFileName)
    {
      if (rootDocument == null)
        throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");

      if (string.IsNullOrEmpty(dlkFileName))
        throw new ArgumentNullException(nameof(dlkFileName), "NO DLK-link given!");


      // Without an id the URL line would carry no target, so the call fails before the file is
      // opened.
      if (string.IsNullOrEmpty(rootDocument.UniqueDocId))
        throw new MemberAccessException("NO unique-doc-id for root-document!");

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusiness2Module.WriteDlkLink,
        $"root = {rootDocument.UniqueDocId} | file = {dlkFileName}"))
      {
        // FileMode.Create replaces an existing file of the same name. The target directory must
        // already exist, otherwise opening the stream throws.
        using (StreamWriter writer = new StreamWriter(new FileStream(dlkFileName, FileMode.Create, FileAccess.Write)))
        {
          writer.WriteLine("[InternetShortcut]");
          // Example: a UniqueDocId of "A1" produces the line "URL=DMS:A1".
          writer.WriteLine("URL=DMS:" + rootDocument.UniqueDocId);
        }

        traceScope.RecordInformation($"DLK-link {dlkFileName} SUCCESSFULL");
      }
    }   // end method

    #endregion

  }   // end class OiDlkFileWriter

}   // end namespace Torderel.PeldeRel.OI.UseCases.Business
