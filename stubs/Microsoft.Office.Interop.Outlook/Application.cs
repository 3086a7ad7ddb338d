/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Application): the Outlook
 * application: its name, its MAPI name space, the active inspector and explorer, and (through
 * ApplicationEvents_11_Event) the event of quitting.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface Application : ApplicationEvents_11_Event
    {
        string Name { get; }

        NameSpace GetNamespace(string Type);

        Inspector ActiveInspector();

        Explorer ActiveExplorer();
    }
}
