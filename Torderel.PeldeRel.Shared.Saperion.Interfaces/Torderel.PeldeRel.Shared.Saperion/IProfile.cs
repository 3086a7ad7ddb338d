/*
 * A profile or role of the archive with its commands.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IProfile
    {
        string Name { get; set; }
        string Description { get; set; }
        string Commands { get; set; }
        bool IsUserSpecific { get; set; }
        void Save();
    }
}
