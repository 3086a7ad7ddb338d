/*
 * Stand-in for Outlook's object model
 * (Microsoft.Office.Interop.Outlook.ApplicationEvents_11_QuitEventHandler): Outlook is quitting.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_QuitEventHandler();
}
