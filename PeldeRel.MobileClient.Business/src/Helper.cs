/*
 * Deletes a directory tree bottom-up; a missing directory is left alone.
 */
using System.Windows.Forms;
using System.IO;

namespace PeldeRel.MobileClient.Business
{
  public static class Helper
  {
    #region Helper Methoden

    public static void DeleteDirectory(string targetDir)
    {
      DirectoryInfo dInfo = new DirectoryInfo(targetDir);
      if (dInfo.Exists)
      {
        string[] files = Directory.GetFiles(targetDir);
        string[] dirs = Directory.GetDirectories(targetDir);

        foreach (string file in files)
        {
          // Clearing attributes such as read-only lets File.Delete succeed on protected files.
          File.SetAttributes(file, FileAttributes.Normal);
          File.Delete(file);
        }

        foreach (string dir in dirs)
        {
          DeleteDirectory(dir);
        }

        // A non-recursive delete works here because files and subfolders were removed above.
        Directory.Delete(targetDir, false);
      }
    }

    #endregion
  }

}
