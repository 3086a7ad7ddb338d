/*
 * Reads text files and resolves the paths of the suite's components.
 */
namespace Torderel.TaskCreator.Interfaces
{
    public interface IFileSystemService
    {
        string GetFileContentText(string path);

        string GetKomponentPath(string actionPath);
    }
}
