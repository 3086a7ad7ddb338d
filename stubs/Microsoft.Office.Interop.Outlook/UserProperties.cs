/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.UserProperties): the user
 * properties of an item: finding, adding and removing one.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface UserProperties : IEnumerable
    {
        int Count { get; }

        UserProperty this[object Index] { get; }

    UserProperty Find(object Name, object Custom = null);

        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);

        void Remove(int Index);
    }
}
