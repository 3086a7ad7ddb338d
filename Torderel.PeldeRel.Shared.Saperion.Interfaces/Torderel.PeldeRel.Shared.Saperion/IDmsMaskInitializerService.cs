/*
 * Sets up the change-tracked state of an archive mask when it opens in its top-level window.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDmsMaskInitializerService
    {
        void InitializeMaskStateObject(object saperionMask, IntPtr topLevelHwnd);
    }
}
