/*
 * Contract that shows a continuous progress bar and returns an IDisposable; the close delay
 * defaults to 0.
 */
using System;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiContinousProgress {
        IDisposable ShowContinousProgressBar(
            string initialText,
            int withCloseDelay = 0
        );
    }
}
