/*
 * The program's file services. IsFirstFileNewer compares the last write times. DeleteFiles removes
 * the files directly in a folder that were last written more than the given number of days ago;
 * it reports false when one of them could not be removed, and true when the folder does not
 * exist.
 */
using System;
using System.IO;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [DmsService(typeof(IFileServicesProvider))]
    public class FileServicesProvider : IFileServicesProvider
    {
        public bool Exists(string fileName)
        {
            return File.Exists(fileName);
        }

        public bool IsFirstFileNewer(string firstFileName, string secondFileName)
        {
            return File.GetLastWriteTimeUtc(firstFileName) > File.GetLastWriteTimeUtc(secondFileName);
        }

        public bool DeleteFiles(string path, int days)
        {
            if (!Directory.Exists(path))
                return true;

            var oldest = DateTime.Now.AddDays(-days);
            var deletedAll = true;
            foreach (var file in Directory.GetFiles(path))
            {
                if (File.GetLastWriteTime(file) >= oldest)
                    continue;
                try
                {
                    File.Delete(file);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    deletedAll = false;
                }
            }
            return deletedAll;
        }
    }
}
