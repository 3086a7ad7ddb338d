/*
 * Wraps registry writes, reads, existence checks and subkey deletions so that no failure reaches
 * the caller. Each method catches its exceptions, traces them through DmsTracer and returns
 * quietly, with an empty string or false where a result is expected. Keys come in two shapes. The
 * write, read and two-argument delete methods expect full root names such as HKEY_CURRENT_USER.
 * ExistsRegistryKey goes through SplitKey, which accepts only HKCR, HKCU and HKLM.
 */
using System;
using System.Runtime.Serialization;
using Torderel.PeldeRel.Shared.Interfaces;
using Microsoft.Win32;

namespace RENBERIO.Tools.Register
{
    /// <summary>
    /// Raised for a malformed key or an unknown root; every throw in this file is caught again
    /// inside Reg, so it never leaves a Reg method.
    /// </summary>
    [Serializable]
    public class RegisterException : Exception
    {
        public RegisterException() {}

        public RegisterException(string message) : base(message) {}

        public RegisterException(string message, Exception innerException) : base(message, innerException) {}

        protected RegisterException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }

    public class Reg
    {
        /// <summary>
        /// Registry.SetValue creates missing keys along the path and stores value as REG_SZ;
        /// baseKey must be a full root name, because that method parses the joined string.
        /// </summary>
        public static void SetRegistryValue(string baseKey, string key, string valueName, string value)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue(baseKey + @"\" + key, valueName, value, RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                DmsTracer.TraceInformation($"\t\t\t SetRegistryValue({baseKey}, {key}, {valueName}, {value}) nicht erfolgreich - EX: {ex}");
            }
        }

        /// <summary>
        /// The value is still passed as a string, so converting it to the chosen kind is left to
        /// Registry.SetValue; a failed conversion is only traced.
        /// </summary>
        public static void SetRegistryValue(string baseKey, string key, string valueName, string value, RegistryValueKind valueKind)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue(baseKey + @"\" + key, valueName, value, valueKind);
            }
            catch (Exception ex)
            {
                DmsTracer.TraceInformation($"\t\t\t SetRegistryValue({baseKey}, {key}, {valueName}, {value}, {valueKind}) nicht erfolgreich - EX: {ex}");
            }
        }

        public static string GetRegistryValue(string baseKey, string key, string valueName)
        {
            try
            {
                // GetValue returns null for a missing key, and ToString then throws, which is
                // caught; a missing value returns the empty default. Both cases end as
                // string.Empty. A DWORD 3 reads back as "3".
                return Microsoft.Win32.Registry.GetValue(baseKey + @"\" + key, valueName, string.Empty).ToString();
            }
            catch (Exception)
            {
                DmsTracer.TraceInformation("\t\t\t GetRegistryValue(" + key + ", " + baseKey + ", " +
                                         valueName + ") nicht erfolgreich / nicht vorhanden");
                return string.Empty;
            }
        }

        /// <summary>
        /// Always works under HKEY_CURRENT_USER; subKey is relative to it, e.g.
        /// RegistryConstants.Oi3UserSettingsWord.
        /// </summary>
        public static void DeleteRegistrySubKey(string subKey)
        {
            try
            {
                // DeleteSubKey removes only keys without children, so nested keys must be deleted
                // deepest first. A key that still has subkeys throws InvalidOperationException,
                // which the second catch traces.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(subKey);
            }
            catch (ArgumentException)
            {
                DmsTracer.TraceInformation("\t\t\t DeleteRegistrySubKey(" + subKey +
                                         ") nicht erfolgreich, weil RegistryEintrag nicht vorhanden");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceInformation($"\t\t\t DeleteRegistrySubKey({subKey}) nicht erfolgreich (Fehler aufgetreten: Exception: {ex})");
            }
        }

        public static void DeleteRegistrySubKey(string baseKey, string subKey)
        {
            try
            {
                // Matches the full names in RegistryConstants.RegistryBaseKeys exactly; an
                // abbreviation such as "HKCU" falls to the default branch.
                switch (baseKey)
                {
                    case RegistryConstants.RegistryBaseKeys.Hklm:
                        Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(subKey);
                        break;
                    case RegistryConstants.RegistryBaseKeys.Hkcu:
                        Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(subKey);
                        break;
                    case RegistryConstants.RegistryBaseKeys.Hkcr:
                        Microsoft.Win32.Registry.ClassesRoot.DeleteSubKey(subKey);
                        break;
                    default:
                        // Caught by the general handler below, so an unknown root is only traced.
                        throw new RegisterException($"Ungültiger Registry-Schlüssel: {baseKey}");
                }
            }
            catch (ArgumentException)
            {
                DmsTracer.TraceInformation("\t\t\t DeleteRegistrySubKey(" + baseKey + "," + subKey +
                                         ") nicht erfolgreich, weil RegistryEintrag nicht vorhanden");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceInformation($"\t\t\t DeleteRegistrySubKey({baseKey},{subKey}) nicht erfolgreich (Fehler aufgetreten - Exception: {ex})");
            }
        }

        public static bool ExistsRegistryKey(string key)
        {
            try
            {
                // "HKCU\Software\X" works, but "HKEY_CURRENT_USER\Software\X" makes SplitKey
                // throw, and the method then reports false.
                SplitKey(key, out var rootKey, out var subKey);
                using (var openedKey = rootKey.OpenSubKey(subKey))
                {
                    return openedKey != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void SplitKey(string key, out RegistryKey rootKey, out string subKey)
        {
            string rootKeyString;
            // The index must be above zero so the root part is non-empty. "HKLM\Software\A" splits
            // at 4 into "HKLM" and "Software\A", while "HKLM" alone or "\Software" throws.
            var paramIndex = key.IndexOf('\\');
            if (paramIndex > 0)
            {
                rootKeyString = key.Substring(0, paramIndex);
                subKey = key.Substring(paramIndex + 1);
            }
            else
            {
                throw new RegisterException($"Ungültiger Registry-Schlüssel: {key}");
            }
            switch (rootKeyString)
            {
                case "HKCR":
                    rootKey = Microsoft.Win32.Registry.ClassesRoot;
                    break;
                case "HKCU":
                    rootKey = Microsoft.Win32.Registry.CurrentUser;
                    break;
                case "HKLM":
                    rootKey = Microsoft.Win32.Registry.LocalMachine;
                    break;
                default:
                    throw new RegisterException("Ungültige Wurzel im Registry-Schlüssel: " + key);
            }
        }

    }
}
