/*
 * The caches of the archive server as a collection whose items are ICache.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ICacheCollection : ISaperionServerCollection
    {
        ICache Add(string name, string dir);
        new ICache Item(int index);
    }
}
