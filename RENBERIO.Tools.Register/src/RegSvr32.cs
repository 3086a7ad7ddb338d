/*
 * Registers or unregisters a DLL or OCX silently with regsvr32 from the 32-bit system folder. Each
 * overload builds a command line and passes it to one private Run, which waits for the tool
 * through ProcessRunner. The folder-and-name overloads only combine the two parts before
 * delegating.
 */
using System;
using System.Globalization;
using System.IO;

namespace RENBERIO.Tools.Register;

/// <summary>
/// <see cref="RegSvr32"/> provides methods to run the regsvr32.exe controlling DLLs.
/// </summary>
public static class RegSvr32
{
    /// <summary>
    /// Runs regsvr32 to register a dll/ ocx-file
    /// </summary>
    /// <param name="fullPath">The full path to the file to be registered.</param>
    public static void Register(string fullPath)
    {
        // The path is quoted so that folders with spaces reach regsvr32 as one argument.
        Run(ExePath, "/s \"" + fullPath + "\"");
    }

    /// <summary>
    /// Runs regsvr32 to register a dll/ ocx-file
    /// </summary>
    /// <param name="path">The path to the folder, where the file to be registered is located. Without the filename.</param>
    /// <param name="fileName">The filename of the file to be registered.</param>
    public static void Register(string path, string fileName)
    {
        Register(Path.Combine(path, fileName));
    }

    /// <summary>
    /// Runs regsvr32 to unregister a dll/ ocx-file
    /// </summary>
    /// <param name="fullPath">The full path to the file to be unregistered.</param>
    public static void Unregister(string fullPath)
    {
        // /u selects unregistration, and /s, as in Register, keeps regsvr32 from showing message
        // boxes.
        Run(ExePath, "/s /u \"" + fullPath + "\"");
    }

    /// <summary>
    /// Runs regsvr32 to unregister a dll/ ocx-file
    /// </summary>
    /// <param name="path">The path to the folder, where the file to be unregistered is located. Without the filename.</param>
    /// <param name="fileName">The filename of the file to be unregistered.</param>
    public static void Unregister(string path, string fileName)
    {
        Unregister(Path.Combine(path, fileName));
    }

    private static void Run(string exePath, string arguments)
    {
        var exitCode = ProcessRunner.RunSync(exePath, arguments);

        // Any nonzero exit code becomes a RegisterException that carries only the number, so
        // callers cannot tell load failures from registration failures here.
        if (exitCode != 0)
        {
            throw new RegisterException(string.Format(CultureInfo.InvariantCulture, "Aufruf von RegSvr32 fehlgeschlagen mit Code {0}", exitCode));
        }
    }

    /// <summary>
    /// Returns the full path to the regsvr32.exe executable.
    /// </summary>
    private static string ExePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "regsvr32.exe");
}
