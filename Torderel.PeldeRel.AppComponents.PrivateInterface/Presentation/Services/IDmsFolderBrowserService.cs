/*
 * Lets the user choose a folder: the folder chosen, starting at the one given, under the
 * description; the one given when the user cancels.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services
{
    public interface IDmsFolderBrowserService
    {
        string GetDestinationPath(string description, string initialPath);
    }
}
