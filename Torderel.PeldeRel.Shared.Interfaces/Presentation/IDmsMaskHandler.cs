/*
 * Finds the top-level window of an archive mask from the window handle of one of its controls.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public interface IDmsMaskHandler
    {
        IntPtr GetViaChildControl(int hwndChildControl);
    }
}
