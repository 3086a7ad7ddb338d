/*
 * Stand-in for the archive client: a profile or a role of the archive (an element of the
 * settings' Profiles or Roles) with its commands.
 */
using System.Xml.Linq;

namespace Saperion
{
    public sealed class Profile : Entry
    {
        internal Profile(XElement element)
            : base(element)
        {
        }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }

        public string Description { get { return Get("Description"); } set { Set("Description", value); } }

        public string Commands { get { return Get("Commands"); } set { Set("Commands", value); } }

        public bool IsUserSpecific { get { return (bool?)Element.Attribute("IsUserSpecific") ?? false; } set { Set("IsUserSpecific", value); } }
    }
}
