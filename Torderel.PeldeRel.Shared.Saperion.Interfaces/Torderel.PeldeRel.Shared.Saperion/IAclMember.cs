/*
 * A user or group on an access control list of the archive, with its rights and expiry date.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IAclMember
    {
        int Id { get; }
        string Name { get; }
        string FullName { get; }
        string Rights { get; set; }
        string ExpiryDate { get; set; }
        void Save();
    }
}
