/*
 * A cache of the archive server: its media, use and the actions on it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ICache
    {
        string Name { get; }
        int ObjectCount { get; }
        int SpaceUsed { get; }
        bool Default { get; set; }
        string MediaList { get; set; }
        bool Commit();
        bool Delete();
        bool Refresh();
    }
}
