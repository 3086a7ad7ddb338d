/*
 * Stand-in for the host framework's shell file information (Torderel.Framework.Interop.ShellApi
 * .SHFILEINFO): the icon the shell gives for a file type, with its index, attributes and names.
 */
using System;
using System.Runtime.InteropServices;

namespace Torderel.Framework.Interop.ShellApi
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;

        public int iIcon;

        public uint dwAttributes;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
