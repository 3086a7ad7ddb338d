/*
 * Stand-in: the log of the export engine (see LogManager).
 */
using System;

namespace TORDEREL.DMS.Exchange.Base.Logging
{
    public interface ILogger
    {
        void Log(LevTypes level, string message);

        void Log(LevTypes level, string message, Exception exception);
    }
}
