/*
 * A server pool of the archive server: its medium and use limit.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IServerPool
    {
        int MaxUse { get; set; }
        bool MaxUsePercent { get; set; }
        string Name { get; set; }
        IMedium Medium { get; }
        bool Refresh();
        bool Delete();
    }
}
