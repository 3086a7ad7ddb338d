/*
 * Stand-in for the host framework's shell-file-info flags (Torderel.Framework.Interop.ShellApi
 * .ShellFileInfoFlags): what SHGetFileInfo is asked for.
 */
using System;

namespace Torderel.Framework.Interop.ShellApi
{
    [Flags]
    public enum ShellFileInfoFlags : uint
    {
        LargeIcon = 0x000000000,
        SmallIcon = 0x000000001,
        UseFileAttributes = 0x000000010,
        Icon = 0x000000100
    }
}
