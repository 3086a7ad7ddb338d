/*
 * Stand-in for the archive client: an access control list (an element of the settings' ACLs)
 * whose Member elements give users and groups their rights, e.g. "RWD".
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Saperion
{
    /// <summary>
    /// Reads and edits an ACL element of the settings through its Member children, each with Kind,
    /// Name and Rights attributes. Names match without regard to case. Adding needs the user or
    /// group to exist in the settings, reuses its member if there is one, and keeps the old rights
    /// when none are given. RightsOf concatenates the rights of every member that names the user or
    /// one of the user's groups.
    /// </summary>
    public sealed class Acl : Entry
    {
        internal Acl(XElement element)
            : base(element)
        {
        }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }

        public string Description { get { return Get("Description"); } set { Set("Description", value); } }

        public Collection Users => Members("User");

        public Collection Groups => Members("Group");

        public AclMember AddUser(string userName) => Add("User", userName, null);

        public AclMember AddUser(string userName, string rights) => Add("User", userName, rights);

        public AclMember AddGroup(string groupName) => Add("Group", groupName, null);

        public AclMember AddGroup(string groupName, string rights) => Add("Group", groupName, rights);

        public void DeleteUser(string userName) => Member("User", userName)?.Remove();

        public void DeleteGroup(string groupName) => Member("Group", groupName)?.Remove();

        /// <summary>The rights the user has here, through the user and the groups named in the list.</summary>
        internal string RightsOf(XElement user)
        {
            return string.Concat(Element.Elements("Member").Where(m =>
                    (string)m.Attribute("Kind") == "User" ? string.Equals((string)m.Attribute("Name"), (string)user.Attribute("Name"), StringComparison.OrdinalIgnoreCase)
                                                          : Contains((string)user.Attribute("Groups"), (string)m.Attribute("Name")))
                .Select(m => (string)m.Attribute("Rights")));
        }

        private XElement Member(string kind, string name)
        {
            return Element.Elements("Member").FirstOrDefault(m => (string)m.Attribute("Kind") == kind && string.Equals((string)m.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase));
        }

        private AclMember Add(string kind, string name, string rights)
        {
            if (Settings.Find(kind + "s", name) == null)
                throw new ArgumentException("No archive " + kind.ToLowerInvariant() + " '" + name + "'.");
            var member = Member(kind, name);
            if (member == null)
                Element.Add(member = new XElement("Member", new XAttribute("Kind", kind), new XAttribute("Name", name), new XAttribute("Rights", string.Empty)));
            if (rights != null)
                member.SetAttributeValue("Rights", rights);
            return new AclMember(member);
        }

        private Collection Members(string kind)
        {
            return new Collection(() => Element.Elements("Member").Where(m => (string)m.Attribute("Kind") == kind).Select(m => (object)new AclMember(m)));
        }
    }
}
