/*
 * Stand-in: the kinds of progress display of the progress manager.
 */
namespace TORDEREL.DMS.Base
{
    public enum ProgressControlType
    {
        Default
    }
}
