/*
 * Stand-in for Outlook's object model
 * (Microsoft.Office.Interop.Outlook.ApplicationEvents_11_Event): the events Outlook raises for
 * itself: quitting.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_QuitEventHandler Quit;
    }
}
