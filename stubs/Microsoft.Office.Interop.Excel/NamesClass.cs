/*
 * Stand-in for Excel: the defined names of a workbook: none are kept, so every name is unknown, as
 * Excel answers for a name it lacks.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class NamesClass : ItemList<Name>, Names
    {
        public Name Item(object Index = null, object IndexLocal = null, object RefersTo = null)
        {
            throw new COMException("No defined name " + Index + ".");
        }
    }
}
