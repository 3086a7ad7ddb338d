/*
 * The server pools of the archive server as a collection whose items are IServerPool.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IServerPoolCollection : ISaperionServerCollection
    {
        IServerPool Add(string name, string media);
        IServerPool Add(string name, string media, int max);
        IServerPool Add(string name, string media, int max, bool inPercent);
        new IServerPool Item(int index);
    }
}
