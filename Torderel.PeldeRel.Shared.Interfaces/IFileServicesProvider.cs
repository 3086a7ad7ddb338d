/*
 * File services of the program: existence and age checks and the removal of old files.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public interface IFileServicesProvider
    {
        bool Exists(string fileName);

        bool IsFirstFileNewer(string firstFileName, string secondFileName);

        bool DeleteFiles(string path, int days);
    }
}
