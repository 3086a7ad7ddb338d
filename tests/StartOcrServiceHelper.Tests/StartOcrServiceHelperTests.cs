/*
 * Runs the helper's Main against a harmless process that carries one of the listed names (a copy
 * of sleep named OcrService) and checks that the helper ends it.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace StartOcrServiceHelper.Tests
{
    public class StartOcrServiceHelperTests
    {
        [Fact]
        public void Main_EndsAProcessWithAListedName()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var exe = Path.Combine(folder, "OcrService");
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            var process = Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });

            typeof(Form1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });

            Assert.True(process.WaitForExit(5000));
        }
    }
}
