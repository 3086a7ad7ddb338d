/*
 * Declares callback signatures for progress reports and for a finished rendering with its file.
 */
using System.IO;

namespace PeldeRel.MobileClient.Presentation
{
    public delegate void UpdateProgressEventHandler(string message, int progress);

    public delegate void RenderingFinishedEventHandler(string message, FileInfo file);
}
