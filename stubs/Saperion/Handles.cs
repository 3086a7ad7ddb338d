/*
 * Stand-in for the archive client: window handles of its forms and controls. There are no windows
 * here; each form and control gets a number of its own, unique in the process.
 */
using System.Threading;

namespace Saperion
{
    internal static class Handles
    {
        private static int last = 0x10000;

        public static int Next() => Interlocked.Add(ref last, 4);
    }
}
