/*
 * The global pools of the archive server as a collection whose items are IGlobalPool.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IGlobalPoolCollection : ISaperionServerCollection
    {
        IGlobalPool Add(string name, string serverPool);
        IGlobalPool Add(string name, string serverPool, string condition);
        new IGlobalPool Item(int index);
    }
}
