/*
 * A collection of objects of the archive server (drives, caches, pools): the items by index and
 * removing one by index.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionServerCollection : IEnumerable
    {
        int Count { get; }
        object Item(int index);
        void Remove(int index);
    }
}
