/*
 * Runs Register.exe with its switches on a scratch machine that has Word and Outlook 2016 and the
 * default DmsConfigDb.xml (office integration and DMS client installed under the home folder), and
 * checks the add-in keys, the legacy cleanup, the INI opt-outs and the trace level it leaves; the
 * help and a 64-bit Office leave the add-ins alone.
 */
using System;
using System.IO;
using Xunit;

namespace Register.Tests
{
    /// <summary>
    /// Each test gets its own RegisterMachine, a temporary root that Dispose deletes. The
    /// constructor marks Word and Outlook 16 as the installed versions through their CurVer keys.
    /// </summary>
    public class RegisterTests : IDisposable
    {
        /// <summary>
        /// RegisterMachine maps HKCU keys into the Mono user registry below the home folder, so
        /// these keys stay inside the scratch machine.
        /// </summary>
        private const string Addins = @"HKCU\Software\Microsoft\Office\";
        private const string Word = Addins + @"Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
        private const string Excel = Addins + @"Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
        private const string PowerPoint = Addins + @"PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
        private const string Outlook = Addins + @"Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect";
        private const string Tracing = @"HKCU\SOFTWARE\CynoTro\Components\K0000180\Versions\1.0\Settings\Tracing";
        private const string LogFolder = ".local/share/TORDEREL/LOG/K0000180";

        private readonly RegisterMachine _machine = new RegisterMachine();

        public RegisterTests()
        {
            // The empty name stores the key's unnamed default value, the one CurVer is read from.
            _machine.SetKey(@"HKCR\Word.Application\CurVer", "", "Word.Application.16");
            _machine.SetKey(@"HKCR\Outlook.Application\CurVer", "", "Outlook.Application.16");
        }

        public void Dispose() => _machine.Dispose();

        [Fact]
        public void Oi_RegistersTheAddInsOfWordExcelPowerPointAndOutlook()
        {
            // /OI exits with 0 and sets LoadBehavior "3" for all four add-ins, Excel and
            // PowerPoint included, although only Word and Outlook have a CurVer key here.
            Assert.Equal(0, _machine.Run("/OI"));

            foreach (var key in new[] { Word, Excel, PowerPoint, Outlook })
                Assert.Equal("3", _machine.GetValue(key, "LoadBehavior"));
            Assert.StartsWith("TORDEREL DMS classic Office Integration for Outlook", _machine.GetValue(Outlook, "FriendlyName"));
        }

        [Fact]
        public void Logon_RegistersThenAppliesTheOptOutsOfTheUsersIni()
        {
            // The ACTIVE key has no value. With no switch, the run registers the add-ins, deletes
            // the legacy SAOI2007 Word add-in, and then applies the user's INI: OI3EXCEL=0 leaves
            // no Excel key, while OI3OUTLOOK=1 keeps Outlook.
            _machine.SetKey(@"HKCR\ODMA32\PELDEREL\ACTIVE");
            _machine.SetKey(Addins + @"Word\Addins\SAOI2007.Connect", "LoadBehavior", "3");
            _machine.WriteFile(".config/PELDEREL/INIS/SYS1.INI", "[MSOffice.Setup]\r\nOI3EXCEL=0\r\nOI3OUTLOOK=1\r\n");

            Assert.Equal(0, _machine.Run(""));

            Assert.True(_machine.HasKey(Word));
            Assert.False(_machine.HasKey(Excel));
            Assert.True(_machine.HasKey(Outlook));
            Assert.False(_machine.HasKey(Addins + @"Word\Addins\SAOI2007.Connect"));
        }

        [Fact]
        public void Uninstall_RemovesTheCurrentLegacyAndMachineWideAddIns()
        {
            _machine.SetKey(@"HKCR\ODMA32\PELDEREL\ACTIVE");
            // The list mixes current add-ins, legacy user add-ins and a machine-wide WOW6432Node
            // key under HKLM, and /U has to delete each one.
            var keys = new[]
            {
                Word, Outlook, Addins + @"Outlook\Addins\SAOL2010.Connect",
                @"HKLM\SOFTWARE\WOW6432Node\Microsoft\Office\Word\Addins\DvDMSDMAddInWord.WordConnect",
                Addins + @"Word\Addins\DvPHX2DMSAddIn.Connect"
            };
            foreach (var key in keys)
                _machine.SetKey(key, "LoadBehavior", "3");

            Assert.Equal(0, _machine.Run("/U"));

            foreach (var key in keys)
                Assert.False(_machine.HasKey(key), key);
        }

        [Fact]
        public void Run_RemovesTheOldClientIntegrationKeysAndLogFiles()
        {
            _machine.SetKey(@"HKCU\Software\SAPERION Client Integration\Word", "Pfad", "x");
            // With DaysToRetainLogfiles set to 5, the log written 6 days ago is older than the
            // limit and deleted, while the one written 4 days ago stays.
            _machine.WriteFile("TORDEREL/KONFIG/K0000180/OiSettings.xml",
                "<OiSettings><InfrastructureSettings><DaysToRetainLogfiles>5</DaysToRetainLogfiles></InfrastructureSettings></OiSettings>");
            var oldLog = _machine.WriteFile(LogFolder + "/old.log", "", DateTime.Now.AddDays(-6));
            var newLog = _machine.WriteFile(LogFolder + "/new.log", "", DateTime.Now.AddDays(-4));

            Assert.Equal(0, _machine.Run("/U_OI3"));

            // The whole SAPERION Client Integration key is gone, not only its Word subkey.
            Assert.False(_machine.HasKey(@"HKCU\Software\SAPERION Client Integration"));
            Assert.False(File.Exists(oldLog));
            Assert.True(File.Exists(newLog));
        }

        [Fact]
        public void Run_TracesAtInformationAndRestoresTheUsersTraceLevel()
        {
            _machine.SetKey(Tracing, "Level", "Warning");

            // The stored level is Warning, yet the run's start line still reaches
            // DMSOiRegister.log, and Warning is back in place afterwards.
            Assert.Equal(0, _machine.Run("/U_OI"));

            Assert.Equal("Warning", _machine.GetValue(Tracing, "Level"));
            Assert.Contains("BEG Register.exe", File.ReadAllText(Path.Combine(_machine.Home, LogFolder, "DMSOiRegister.log")));
        }

        [Fact]
        public void Help_ShowsTheSwitchesAndChangesNoAddIn()
        {
            _machine.SetKey(@"HKCR\ODMA32\PELDEREL\ACTIVE");

            // Even with ACTIVE set, /H exits with 0 and writes no add-in key.
            Assert.Equal(0, _machine.Run("/H"));

            Assert.False(_machine.HasKey(Word));
        }

        [Fact]
        public void Run_EndsWithErrorOnA64BitOffice()
        {
            // A Bitness of x64 for Office 16.0 Outlook makes /OI exit with 1 before any add-in key
            // is written.
            _machine.SetKey(@"HKLM\Software\Microsoft\Office\16.0\Outlook", "Bitness", "x64");

            Assert.Equal(1, _machine.Run("/OI"));

            Assert.False(_machine.HasKey(Word));
        }

        [Fact]
        public void Run_EndsWithErrorWhenTheOfficeIntegrationIsNotInstalled()
        {
            // This config database, passed through PELDEREL_CONFIGDB, lists only the DMS client,
            // so /OI exits with 1 and registers nothing.
            var configDb = _machine.WriteFile("DmsConfigDb.xml", "<DmsConfigDb><Component Id=\"DmsClient\" /></DmsConfigDb>");

            Assert.Equal(1, _machine.Run("/OI", configDb));

            Assert.False(_machine.HasKey(Word));
        }
    }
}
