/*
 * Contract for the temporary directories and the file handling the use cases need: replacing
 * invalid file-name characters with a given character, deleting files, and reading or setting
 * FileAttributes.
 */
using System.Collections.Generic;
using System.IO;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiFileAndDirectoryService {
        string GetOiTemporaryPath();
        string GetOiTemporaryLinksPath();
        string GuardInvalidFileNameCharacters(string inputName, char replacement = '-');
        void DeleteTemporaryFiles(IReadOnlyList<string> filesToDelete);
        void DeleteFileAsync(string fileName);
        void SetFileAttribute(string fileName, FileAttributes attributes);
        FileAttributes GetFileAttributes(string fileName);
    }
}
