/*
 * Stand-in for the host framework's shell calls (Torderel.Framework.Interop.ShellApi.Shell): the
 * icon of a file type. Without a Windows shell no file type has an icon: SHGetFileInfo leaves the
 * info empty and answers IntPtr.Zero, as the shell does for a type it cannot give.
 */
using System;

namespace Torderel.Framework.Interop.ShellApi
{
    public static class Shell
    {
        public const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        public static IntPtr SHGetFileInfo(string path, uint fileAttributes, ref SHFILEINFO fileInfo, int fileInfoSize, ShellFileInfoFlags flags)
        {
            fileInfo = new SHFILEINFO();
            return IntPtr.Zero;
        }
    }
}
