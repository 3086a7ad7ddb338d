/*
 * Extends IProgress<T>, contravariant in TProgress, with success, failure, cancel and working
 * states and an optional close delay.
 */
using System;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiProgress<in TProgress> : IProgress<TProgress> {
        void SetSuccessStatus();
        void SetFailureState();
        void SetCancelState();
        void SetWorkingState();
        void CancelDelayOnClose(int waitOnCloseDelay = 0);
    }
}
