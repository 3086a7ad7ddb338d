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
                string[] strArray;
                string str = "";
                int num2 = 0;
                string str2 = "";
                // With no arguments this index throws before anything is created, and the catch
                // below ends the program.
                string dest = args[0];
                // A capacity of 260 matches the classic Windows path limit that the shell call
                // writes into.
                StringBuilder path = new StringBuilder(260);
                int num4 = NativeMethods.SHGetFolderPath(IntPtr.Zero, 0x23, IntPtr.Zero, 0, path);
                str2 = path.ToString();
                str = str2 + @"\PELDEREL";
                if (!System.IO.Directory.Exists(str))
                {
                    System.IO.Directory.CreateDirectory(str);
                }
                str = str2 + @"\PELDEREL\PELDEREL.INI";
                strArray = System.IO.Directory.GetLogicalDrives();
                bool flag = false;
                foreach (string text2 in strArray)
                {
                    // Drive roots come back with a trailing backslash, such as "E:\", which gives
                    // "E:\configdb\PELDEREL.ini".
                    string sourceFileName = text2 + @"configdb\PELDEREL.ini";
                    flag = System.IO.File.Exists(sourceFileName);
                    if (flag)
                    {
                        // Overwrite is on, so if C: and E: both hold the file, E:'s copy remains.
                        // A copy that throws stops the scan for all later drives.
                        System.IO.File.Copy(sourceFileName, str, true);
                        num2++;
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
