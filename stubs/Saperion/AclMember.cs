/*
 * Stand-in for the archive client: a user or group on an access control list, with its rights and
 * expiry date; its number and full name are those of the user or group.
 */
using System.Xml.Linq;

namespace Saperion
{
    public sealed class AclMember : Entry
    {
        internal AclMember(XElement element)
            : base(element)
        {
        }

        public int ID => (int?)Principal?.Attribute("ID") ?? 0;

        public string Name => Get("Name");

        public string FullName => (string)Principal?.Attribute(Get("Kind") == "User" ? "Fullname" : "FullName") ?? string.Empty;

        public string Rights { get { return Get("Rights"); } set { Set("Rights", value); } }

        public string ExpiryDate { get { return Get("ExpiryDate"); } set { Set("ExpiryDate", value); } }

        private XElement Principal => Settings.Find(Get("Kind") + "s", Name);
    }
}
