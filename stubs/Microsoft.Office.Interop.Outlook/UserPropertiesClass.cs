/*
 * Stand-in for the user properties of an Outlook mail: found by name (any case) or position (from
 * 1), added and removed, which changes the mail.
 */
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public sealed class UserPropertiesClass : ItemList<UserProperty>, UserProperties
    {
        private readonly MailItemClass mail;

        internal UserPropertiesClass(MailItemClass mail)
        {
            this.mail = mail;
        }

        public UserProperty this[object Index] => Index is string name ? Find(name) : At(Index);

        public UserProperty Find(object Name, object Custom = null)
        {
            return Items.FirstOrDefault(p => string.Equals(p.Name, (string)Name, StringComparison.OrdinalIgnoreCase));
        }

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var property = (UserProperty)Find(Name) ?? new UserPropertyClass(Name);
            if (!Items.Contains(property))
                Items.Add(property);
            mail.Change();
            return property;
        }

        public void Remove(int Index)
        {
            Items.RemoveAt(Index - 1);
            mail.Change();
        }
    }
}
