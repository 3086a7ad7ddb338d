/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.UserProperty): one user
 * property of an item: its name and value.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface UserProperty
    {
        string Name { get; }

        dynamic Value { get; set; }
    }
}
