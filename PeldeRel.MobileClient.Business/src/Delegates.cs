/*
 * Declares callbacks for finished rendering and for progress updates.
 */
namespace PeldeRel.MobileClient.Business
{
    public delegate void RenderingFinished(string message, System.IO.FileInfo file);
    public delegate void UpdateBusinessProgress(string message, int progress);
}
