/*
 * A collection of objects of the archive client (masks, controls, fields, frames ...): the items
 * by index, adding one by name, removing one by index.
 */
using System.Collections;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ISaperionCollection : IEnumerable
    {
        int Count { get; }
        object Item(int index);
        object Add(string parm);
        void Remove(int index);
    }
}
