/*
 * Starts bin/FindClientIni.exe with mono, as a user would, after putting a client INI into the
 * configdb folder of the root drive "/" (the one drive Mono lists here), with ProgramData naming a
 * scratch folder, and checks the copy there. A client INI that was already in place is put back.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace FindClientIni.Tests
{
    public class FindClientIniTests
    {
        private const string ClientIni = "/configdb/PELDEREL.ini";

        [Fact]
        public void Main_CopiesTheDrivesClientIniIntoTheCommonApplicationDataFolder()
        {
            var programData = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var madeFolder = !Directory.Exists("/configdb");
            var previous = File.Exists(ClientIni) ? File.ReadAllBytes(ClientIni) : null;
            Directory.CreateDirectory("/configdb");
            File.WriteAllText(ClientIni, "[CONFIGDB]\r\nPATH=" + programData + "\r\n");
            try
            {
                var exe = Path.Combine(Path.GetDirectoryName(typeof(FindClientIniTests).Assembly.Location), "FindClientIni.exe");
                var start = new ProcessStartInfo("mono", $"\"{exe}\" x") { UseShellExecute = false };
                start.EnvironmentVariables["ProgramData"] = programData;
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (var process = Process.Start(start))
                    Assert.True(process.WaitForExit(60000));

                Assert.Equal(File.ReadAllText(ClientIni), File.ReadAllText(Path.Combine(programData, "PELDEREL", "PELDEREL.INI")));
            }
            finally
            {
                if (previous != null)
                    File.WriteAllBytes(ClientIni, previous);
                else
                    File.Delete(ClientIni);
                if (madeFolder)
                    Directory.Delete("/configdb");
                Directory.Delete(programData, true);
            }
        }
    }
}
