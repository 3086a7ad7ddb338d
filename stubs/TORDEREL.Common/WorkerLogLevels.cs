/*
 * Stand-in for the maker's TORDEREL.Common library: the log levels of the converter's log calls,
 * as the numbers that its doLog takes (1 information, 2 warning).
 */
namespace TORDEREL.Common
{
  public static class WorkerLogLevels
  {
    public const int Normal = 1;
    public const int Warning = 2;
  }
}
