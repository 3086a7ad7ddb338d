/*
 * Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint.Application): the
 * PowerPoint application: its name and path, its main window's handle, its presentations, the
 * active presentation, quitting, and the events of its presentations.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Application : EApplication_Event
    {
        string Name { get; }

        string Path { get; }

    string Version { get; }

        int HWND { get; }

        Presentations Presentations { get; }

        Presentation ActivePresentation { get; }

        void Quit();
    }
}
