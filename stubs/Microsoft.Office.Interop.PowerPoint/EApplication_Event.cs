/*
 * Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint.EApplication_Event):
 * the events PowerPoint raises for its presentations.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface EApplication_Event
    {
        event EApplication_PresentationOpenEventHandler PresentationOpen;

        event EApplication_PresentationCloseEventHandler PresentationClose;

        event EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;
    }
}
