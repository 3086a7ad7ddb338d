/*
 * An access control list of the archive: its name, description and members (users and groups with their rights).
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IAcl
    {
        IAclMember AddUser(string userName);
        IAclMember AddUser(string userName, string rights);
        IAclMember AddGroup(string groupName);
        IAclMember AddGroup(string groupName, string rights);
        void DeleteUser(string userName);
        void DeleteGroup(string groupName);
        void Save();
        ISaperionCollection Users { get; }
        ISaperionCollection Groups { get; }
        string Name { get; set; }
        string Description { get; set; }
    }
}
