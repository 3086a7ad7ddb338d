/*
 * Keeps the state of each open archive mask by the handle of the mask's top-level window.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public interface IDmsMaskStateHandler
    {
        IDmsMaskStateObject GetMaskState(IntPtr topLevelHwnd);
    }
}
