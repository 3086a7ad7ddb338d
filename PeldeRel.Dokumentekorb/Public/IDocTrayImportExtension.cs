/*
 * A document tray plug-in's import folders, which the tray adds to its own.
 */
using System.Collections.Generic;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IDocTrayImportExtension
    {
        IList<ImportFolderDefinition> GetPlugInImportFolders();
    }
}
