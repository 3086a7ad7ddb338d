/*
 * Stand-in for the archive client: a group of archive users (an element of the settings' Groups).
 * Its users are the users whose groups name it; the groups it belongs to are its own list.
 */
using System.Linq;
using System.Xml.Linq;

namespace Saperion
{
    public sealed class Group : Entry
    {
        internal Group(XElement element)
            : base(element)
        {
        }

        public string Role { get { return Get("Role"); } set { Set("Role", value); } }

        public string Name { get { return Get("Name"); } set { Set("Name", value); } }

        public string FullName { get { return Get("FullName"); } set { Set("FullName", value); } }

        public string Description { get { return Get("Description"); } set { Set("Description", value); } }

        public string Users => string.Join(";", Settings.List("Users").Elements()
            .Where(u => Contains((string)u.Attribute("Groups"), Name)).Select(u => (string)u.Attribute("Name")));

        public string Groups => Get("Groups");

        public void AddUser(string userName)
        {
            UserOf(userName).AddGroup(Name);
        }

        public void RemoveUser(string userName)
        {
            UserOf(userName).RemoveGroup(Name);
        }

        public void AddGroup(string groupName)
        {
            Change("Groups", groupName, true);
        }

        public void RemoveGroup(string groupName)
        {
            Change("Groups", groupName, false);
        }

        private static User UserOf(string userName)
        {
            var user = Settings.Find("Users", userName);
            if (user == null)
                throw new System.ArgumentException("No archive user '" + userName + "'.");
            return new User(user);
        }
    }
}
