/*
 * Keeps the state of each open archive mask by the handle of its top-level window; a window asked
 * for the first time gets a new, empty state.
 */
using System;
using System.Collections.Concurrent;

namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    [DmsService(typeof(IDmsMaskStateHandler))]
    public sealed class DmsMaskStateHandler : IDmsMaskStateHandler
    {
        private readonly ConcurrentDictionary<IntPtr, IDmsMaskStateObject> states = new ConcurrentDictionary<IntPtr, IDmsMaskStateObject>();

        public IDmsMaskStateObject GetMaskState(IntPtr topLevelHwnd)
        {
            return states.GetOrAdd(topLevelHwnd, hwnd => new DmsMaskStateObject());
        }
    }
}
