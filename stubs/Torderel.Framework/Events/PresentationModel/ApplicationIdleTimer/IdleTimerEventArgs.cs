/*
 * Stand-in for the host framework's tick of the application idle timer (Torderel.Framework.Events
 * .PresentationModel.ApplicationIdleTimer.IdleTimerEventArgs): when it ticked.
 */
using System;

namespace Torderel.Framework.Events.PresentationModel.ApplicationIdleTimer
{
    public class IdleTimerEventArgs : EventArgs
    {
        public IdleTimerEventArgs(DateTime time)
        {
            Time = time;
        }

        public DateTime Time { get; }
    }
}
