/*
 * Date and time helpers of the data layer: TrimMilliseconds drops the fraction of the second, as
 * the DMS database stores its time stamps.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsDateTimeExtender
    {
        public static DateTime TrimMilliseconds(this DateTime value)
        {
            return new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, value.Kind);
        }
    }
}
