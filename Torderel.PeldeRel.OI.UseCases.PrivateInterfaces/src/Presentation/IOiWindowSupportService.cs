/*
 * Contract for window handling through native window handles (IntPtr): visibility checks, bringing
 * windows to the front, observing masks over a main window, and guarding the main synchronization
 * context.
 */
using System;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiWindowSupportService {
        void ObserveSearchMaskAndBringTofront(IntPtr currentMainWindow);
        void ObserveIndexMaskAndBringTofront(IntPtr currentMainWindow);
        void GuardMainSynchronizationContext();
        bool IsWindowVisible(IntPtr hwndWindow);
        void BringWindowToFront(IntPtr hwndWindow);
        bool IsArchie32MainWindowVisible();
    }
}
