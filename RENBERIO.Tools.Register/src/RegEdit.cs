/*
 * Imports a registry file silently with regedt32, after turning the caller's positional arguments
 * into %1, %2 and so on. The public Run builds this placeholder map and passes the combined path
 * to the private Run. That method checks the file exists, writes a substituted copy to the temp
 * folder when there is anything to replace, and runs the tool through ProcessRunner. A nonzero
 * exit code becomes a RegisterException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RENBERIO.Tools.Register;

/// <summary>
/// <see cref="RegEdit"/> provides methods to run regedt32.exe (the registry editor).
/// </summary>
public static class RegEdit
{
    /// <summary>
    /// Runs regedt32 to register a .reg file.
    /// The file has to be a compatible registry file (i.e. it has to be exported from regedt). Though it may contain positional arguments, which will be resolved using a dictionary.
    /// </summary>
    /// <param name="path">The path to the .reg file without the file name.</param>
    /// <param name="fileName">The name of the .reg file.</param>
    /// <param name="args">
    /// Positional arguments to replace in the reg file.
    /// E.g. if two arguments are given, <c>%1</c> and <c>%2</c> in the reg file will be replaced by the first and second argument.
    /// </param>
    public static void Run(string path, string fileName, params string[] args)
    {
        if (args == null)
        {
            throw new ArgumentNullException(nameof(args));
        }

        var replacements = new Dictionary<string, string>();

        // Numbering starts at 1, so args {"a","b"} maps %1 to a and %2 to b; an empty array leaves
        // the map empty, and the file is then imported unchanged.
        for(var i=1; i<=args.Length; i++)
        {
            replacements.Add("%" + i.ToString(CultureInfo.InvariantCulture), args[i-1]);
        }

        Run(Path.Combine(path, fileName), replacements);
    }

    private static void Run(string fullPath, Dictionary<string, string> replacements)
    {
        if (!File.Exists(fullPath))
        {
            throw new RegisterException("Registry-File nicht gefunden: " + fullPath);
        }

        string filePath;

        if (replacements != null && replacements.Count > 0)
        {
            // Something is being replaced in the file. Therefore
            // a temp file is created beforehand. The replaced
            // temp file is then registered.
            var regText = File.ReadAllText(fullPath);

            foreach (var key in replacements.Keys.OrderByDescending(k => k.Length))
            {
                // Each key is replaced everywhere it occurs in the whole text, including inside
                // key paths and quoted values.
                regText = regText.Replace(key, replacements[key]);
            }

            // The copy keeps the source file name in the temp folder, so an earlier copy with the
            // same name is overwritten.
            var tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(fullPath) ?? string.Empty);

            File.WriteAllText(tempFile, regText, Encoding.Unicode);
            filePath = tempFile;
        }
        else
        {
            filePath = fullPath;
        }

        var exitCode = ProcessRunner.RunSync(ExePath, "/s \"" + filePath + "\"");

        if (exitCode != 0)
        {
            throw new RegisterException(
                string.Format(CultureInfo.InvariantCulture, "Aufruf von RegEdt32 fehlgeschlagen mit Code {0}", exitCode));
        }
    }

    /// <summary>
    /// Returns the full path to the regedt32.exe executable.
    /// </summary>
    private static string ExePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "regedt32.exe");
}
