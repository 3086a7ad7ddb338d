/*
 * Reads one INI value through the Win32 GetPrivateProfileString call into a buffer whose size the
 * caller chooses.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace RENBERIO.Tools.Register;

internal static class IniFile
{
    public static string Read(string filename, string section, string key, string defaultValue, int maxLength)
    {
        var builder = new StringBuilder(maxLength);
        var read = NativeMethods.GetPrivateProfileString(section, key, defaultValue, builder, builder.Capacity, filename);

        // When no characters are copied, as for an empty stored value or a missing key with an
        // empty default, the method returns null rather than an empty string.
        return read == 0 ? null : builder.ToString();
    }

    private static class NativeMethods
    {
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            int nSize,
            string lpFileName
        );
    }
}
