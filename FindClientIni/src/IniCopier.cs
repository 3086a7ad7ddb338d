/*
 * Resolves a shell folder path, ensures a subfolder exists there, then checks each logical drive's
 * configdb folder for the ini file and copies every match onto one fixed target, so the last drive
 * that has it wins. Any exception ends the run without output.
 */
namespace FindClientIni
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal class IniCopier
    {
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                string[] drives;
                string targetPath = "";
                int copyCount = 0;
                string commonAppDataPath = "";
                // With no arguments this index throws before anything is created, and the catch
                // below ends the program.
                string dest = args[0];
                // A capacity of 260 matches the classic Windows path limit that the shell call
                // writes into.
                StringBuilder path = new StringBuilder(260);
                NativeMethods.SHGetFolderPath(IntPtr.Zero, 0x23, IntPtr.Zero, 0, path);
                commonAppDataPath = path.ToString();
                targetPath = commonAppDataPath + @"\PELDEREL";
                if (!System.IO.Directory.Exists(targetPath))
                {
                    System.IO.Directory.CreateDirectory(targetPath);
                }
                targetPath = commonAppDataPath + @"\PELDEREL\PELDEREL.INI";
                drives = System.IO.Directory.GetLogicalDrives();
                foreach (string drive in drives)
                {
                    // Drive roots come back with a trailing backslash, such as "E:\", which gives
                    // "E:\configdb\PELDEREL.ini".
                    string sourceFileName = drive + @"configdb\PELDEREL.ini";
                    if (System.IO.File.Exists(sourceFileName))
                    {
                        // Overwrite is on, so if C: and E: both hold the file, E:'s copy remains.
                        // A copy that throws stops the scan for all later drives.
                        System.IO.File.Copy(sourceFileName, targetPath, true);
                        copyCount++;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static class NativeMethods
        {
            [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath", CharSet = CharSet.Unicode)]
            public static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, StringBuilder Path);
        }
    }
}
