/*
 * A global pool of the archive server: the server pool it uses and the condition that selects it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IGlobalPool
    {
        string Condition { get; set; }
        bool Default { get; set; }
        string Name { get; set; }
        IServerPool Pool { get; set; }
        string Server { get; }
        bool Refresh();
        bool Delete();
    }
}
