/*
 * A user of the archive: name, full name, e-mail, password and groups.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IUser
    {
        string Groups { get; }
        string Name { get; set; }
        string Fullname { get; set; }
        bool OsSynchr { get; set; }
        string Description { get; set; }
        string EMail { get; set; }
        string Id { get; set; }
        long DfPresent { get; set; }
        void Save();
        string Password { get; set; }
        void AddGroup(string group);
        void RemoveGroup(string group);
        bool PasswordRequired { get; set; }
    }
}
