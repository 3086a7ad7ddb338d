/*
 * Stand-in: the levels of the export engine's log.
 */
namespace TORDEREL.DMS.Exchange.Base.Logging
{
    public enum LevTypes
    {
        Debug,
        Log,
        Info,
        Warning,
        Error
    }
}
