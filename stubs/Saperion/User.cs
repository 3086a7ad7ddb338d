/*
 * Stand-in for the archive client: a user of the archive (an element of the settings' Users).
 */
using System.Xml.Linq;

namespace Saperion
{
    public sealed class User : Entry
    {
        internal User(XElement element)
            : base(element)
        {
        }

        public string Groups => Get("Groups");

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }

        public string Fullname { get { return Get("Fullname"); } set { Set("Fullname", value); } }

        public bool OSSynchr { get { return (bool?)Element.Attribute("OSSynchr") ?? false; } set { Set("OSSynchr", value); } }

        public string Description { get { return Get("Description"); } set { Set("Description", value); } }

        public string EMail { get { return Get("EMail"); } set { Set("EMail", value); } }

        public string ID { get { return Get("ID"); } set { Set("ID", value); } }

        public long DFPresent { get { return (long?)Element.Attribute("DFPresent") ?? 0; } set { Set("DFPresent", value); } }

        public string Password { get { return Get("Password"); } set { Set("Password", value); } }

        public bool PasswordRequired { get { return (bool?)Element.Attribute("PasswordRequired") ?? true; } set { Set("PasswordRequired", value); } }

        public void AddGroup(string group)
        {
            Change("Groups", group, true);
        }

        public void RemoveGroup(string group)
        {
            Change("Groups", group, false);
        }
    }
}
