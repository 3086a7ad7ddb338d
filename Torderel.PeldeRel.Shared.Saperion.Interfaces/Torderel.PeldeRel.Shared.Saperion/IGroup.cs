/*
 * A group of archive users, with its role and members.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IGroup
    {
        string Role { get; set; }
        string Name { get; set; }
        string FullName { get; set; }
        string Description { get; set; }
        string Users { get; }
        string Groups { get; }
        void Save();
        void AddUser(string userName);
        void AddGroup(string groupName);
        void RemoveUser(string userName);
        void RemoveGroup(string groupName);
    }
}
