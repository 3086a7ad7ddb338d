/*
 * Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint.Presentations): the
 * open presentations: their number and opening a file.
 */
using System.Collections;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Presentations : IEnumerable
    {
        int Count { get; }

        Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue);
    }
}
