/*
 * A copy of the example export (examples/DMSExport) in a temporary folder, for a test to read or
 * change.
 */
using System;
using System.IO;

namespace PeldeRel.MobileClient.Tests
{
  internal static class ExportFolder
  {
    public static string Copy()
    {
      string source = AppDomain.CurrentDomain.BaseDirectory;
      while (!Directory.Exists(Path.Combine(source, "examples", "DMSExport")))
      {
        source = Path.GetDirectoryName(source);
      }
      source = Path.Combine(source, "examples", "DMSExport");
      string target = Path.Combine(Path.GetTempPath(), "dmsexport-" + Guid.NewGuid().ToString("N"));
      foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
      {
        string copy = target + file.Substring(source.Length);
        Directory.CreateDirectory(Path.GetDirectoryName(copy));
        File.Copy(file, copy);
      }
      return target;
    }
  }
}
