/*
 * Registers or removes the document-management Office add-ins in the registry, mainly under the
 * current user, and chooses what to do from the first command-line switch. Main runs a fixed
 * pipeline: it reads and temporarily overrides the tracing level, parses the switch into a call
 * mode, and resolves the component paths and the platform. It then reads the Word and Outlook
 * versions, aborts on 64-bit Office, removes legacy keys and old log files, and only then runs the
 * registry routines for the chosen mode. Every exit path writes the saved tracing level back. The
 * return value is the process exit code.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Microsoft.Win32;

namespace RENBERIO.Tools.Register
{
    /// <summary>
    /// All members are static and share only the two lazily resolved service fields; each registry
    /// routine catches and traces its own exceptions, so a failed key deletion never changes the
    /// exit code.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Process exit codes: Main returns NoError unless a precondition fails or an exception
        /// reaches its outer catch.
        /// </summary>
        private const int NoError = 0;
        private const int Error = 1;

        /// <summary>
        /// Backing fields for the lazy properties below; they are filled on first use and then
        /// reused for the rest of the run.
        /// </summary>
        private static IFileServicesProvider _fileServicesProvider;
        private static IOiSettingsService _settingsService;

        /// <summary>
        /// Only args[0] is examined, and any further arguments are ignored. The flow is: save the
        /// tracing level, set this run's level, parse the switch, resolve the paths, check Office,
        /// clean up, then dispatch on the call mode.
        /// </summary>
        public static int Main(string[] args)
        {
            // Only explicit error exits and the outer catch change this value; the registration
            // helpers never do.
            var returnCode = NoError;
            // Preset so that the restore calls still have a value to write back if reading the
            // user's level is never reached.
            var defaultTraceLevel = "Error";

            try
            {
                var callMode = OiRegisterCallMode.NoParam;

                // Read before SetDmsTracerLevelForRegisterExe overwrites the Level value, so the
                // user's own setting can be put back on every return path.
                defaultTraceLevel = GetDmsTracerLevelForOiCurrentUser();

                // A run with no arguments (the logon case) traces only errors; any switch raises
                // the level to Information so that install and uninstall runs leave a detailed
                // trace.
                var traceLevel = args.Length == 0 ? "Error" : "Information";

                var exceptionTrace = "False";

                // Must come before InitializeTrace, because the level and enabled flags are
                // written into the same registry key that the tracer configuration uses.
                SetDmsTracerLevelForRegisterExe(traceLevel, exceptionTrace);
                
                DmsTracer.InitializeTrace("DMSOiRegister", DmsComponentId.Oi3.ToString());

                DmsTracer.TraceInformation($"BEG Register.exe (Build 51)");

                DmsTracer.TraceInformation("  Auswertung der Aufrufparameter...");
                
                // With no arguments, callMode keeps the NoParam value it was given at declaration;
                // the assignment here only restates it for the trace.
                if (args.Length == 0)
                {
                    callMode = OiRegisterCallMode.NoParam;
                    DmsTracer.TraceInformation("    keine Aufrufparameter --> somit callMode: NoParam");
                }
                else
                {
                    // The switch is upper-cased before matching, so "/u_oi" and "/U_OI" both
                    // select UninstallOi, and "/h", "/Hilfe" and "/HELP" all reach the help text.
                    switch (args[0].ToUpper())
                    {
                        // Admin mode also skips the installed-component check further down,
                        // because that check runs only for the other modes.
                        case "/ADMIN":
                            DmsTracer.TraceInformation("    Aufrufparameter '/ADMIN':");
                            DmsTracer.TraceInformation("    OI-Installation ruft am Ende register.exe /admin auf");
                            callMode = OiRegisterCallMode.Admin;
                            break;
                        case "/OI":
                            DmsTracer.TraceInformation("    Aufrufparameter '/OI' ");
                            DmsTracer.TraceInformation("    OI-AddIns werden alle userspezifisch aktiviert");
                            callMode = OiRegisterCallMode.InstallOi;
                            break;
                        // Uninstall is the broadest removal: further down it calls all four
                        // unregister routines, but only once the active-DMS check has passed.
                        case "/U":
                            DmsTracer.TraceInformation("    Aufrufparameter '/U' ");
                            DmsTracer.TraceInformation("    OI- und OI3-AddIns werden alle userspezifisch deaktiviert");
                            callMode = OiRegisterCallMode.Uninstall;
                            break;
                        case "/U_OI":
                            DmsTracer.TraceInformation("    Aufrufparameter '/U_OI' ");
                            DmsTracer.TraceInformation("    OI-AddIns werden alle userspezifisch deaktiviert");
                            callMode = OiRegisterCallMode.UninstallOi;
                            break;
                        case "/U_OI3":
                            DmsTracer.TraceInformation("    Aufrufparameter '/U_OI3' ");
                            DmsTracer.TraceInformation("    OI3-AddIns werden alle userspezifisch deaktiviert");
                            callMode = OiRegisterCallMode.UninstallOi3;
                            break;
                        // IndexWertUebergabe and Phx2Dms removal return before the active-DMS
                        // check, so they run whether or not that key exists.
                        case "/U_INDEXWERTUEBERGABE":
                            callMode = OiRegisterCallMode.UninstallIndexWertUebergabe;
                            DmsTracer.TraceInformation("    Aufrufparameter '/U_INDEXWERTUEBERGABE' ");
                            DmsTracer.TraceInformation("    Indexwert-Übergabe mit Admin-Rechten deaktivieren");
                            break;
                        case "/U_PHX2DMS":
                            callMode = OiRegisterCallMode.UninstallPhx2Dms;
                            DmsTracer.TraceInformation("    Aufrufparameter '/U_PHX2DMS' ");
                            DmsTracer.TraceInformation("    Nachgelagerte PHX2DMS-Übergabe mit Admin-Rechten deaktivieren");
                            break;
                        // The help text is written to the console and shown for a fixed pause;
                        // callMode is not changed in this case.
                        case "/H":
                        case "/HILFE":
                        case "/HELP":

                            Console.Title = "Mögliche Aufrufparameter für Register.exe für die TORDEREL DMS Officeintegration (OI)";
                            Console.Beep();
                            Console.WriteLine("\t/ADMIN");
                            Console.WriteLine("\t\t OI-AddIns werden alle userspezifisch aktiviert");
                            Console.WriteLine("\t\t OI3-AddIns werden alle userspezifisch deaktiviert");
                            Console.WriteLine("\t\t Indexwert-Übergabe mit Admin-Rechten deaktivieren");
                            Console.WriteLine("\t\t nachgelagerte PHX2DMS-Übergabe mit Admin-Rechten deaktivieren");
                            Console.WriteLine("\t/OI");
                            Console.WriteLine("\t\t OI-AddIns werden alle userspezifisch aktiviert");
                            Console.WriteLine("\t/U_OI");
                            Console.WriteLine("\t\t OI-AddIns werden alle userspezifisch deaktiviert");
                            Console.WriteLine("\t/U_OI3");
                            Console.WriteLine("\t\t OI3-AddIns werden alle userspezifisch deaktiviert");
                            Console.WriteLine("\t/U_INDEXWERTUEBERGABE");
                            Console.WriteLine("\t\t Indexwert-Übergabe mit Admin-Rechten deaktivieren");
                            Console.WriteLine("\t/U_PHX2DMS");
                            Console.WriteLine("\t\t nachgelagerte PHX2DMS-Übergabe mit Admin-Rechten deaktivieren");
                            Console.WriteLine("\t/U");
                            Console.WriteLine("\t\t OI-AddIns werden alle userspezifisch deaktiviert");
                            Console.WriteLine("\t\t OI3-AddIns werden alle userspezifisch deaktiviert");
                            Console.WriteLine("\t\t Indexwert-Übergabe mit Admin-Rechten deaktivieren");
                            Console.WriteLine("\t\t nachgelagerte PHX2DMS-Übergabe mit Admin-Rechten deaktivieren");
                            Console.WriteLine("\t<kein Parameter>");
                            Console.WriteLine("\t\t OI-AddIns werden alle userspezifisch aktiviert");
                            Console.WriteLine("\t\t OI3-AddIns werden alle userspezifisch deaktiviert");
                            Console.WriteLine("\t/H oder /Hilfe oder /Help");
                            Console.WriteLine("\t\t Anzeige der möglichen Aufrufparameter");
                            // Blocks for 15 seconds so the text stays readable when the console
                            // window closes at exit.
                            System.Threading.Thread.Sleep(15000);
                            SetDmsTracerLevel(defaultTraceLevel);
                            return returnCode;
                        // Any other switch is rejected: usage hints go to the console, the level
                        // is restored, and the process exits with Error before any registry change
                        // has been made.
                        default:
                            Console.Title = "Mögliche Aufrufparameter für Register.exe für die TORDEREL DMS Officeintegration (OI)";
                            Console.Beep();
                            Console.WriteLine("\tUngültiger Aufruf-Parameter: " + args[0].ToUpper());
                            Console.WriteLine("\t\t Dieser Aufruf-Parameter " + args[0].ToUpper() + " wird nicht untersützt!");
                            Console.WriteLine("\t\t Die möglichen Aufruf-Parameter können mit /H angezeigt werden!");
                            System.Threading.Thread.Sleep(15000);

                            DmsTracer.TraceError("\tUngültiger Aufruf-Parameter: " + args[0].ToUpper());

                            // Restores only the Level value saved at start; Enabled and
                            // ExceptionTrace keep the values written for this run.
                            SetDmsTracerLevel(defaultTraceLevel);

                            returnCode = Error;
                            return returnCode;
                    }

                    DmsTracer.TraceInformation($"    CallMode: {callMode}");
                }

                DmsTracer.TraceInformation("  Relevante Pfade feststellen...");

                //DMS-Config-Pfad für RegDateien feststellen:
                DmsTracer.TraceInformation("    OI-KonfigPfad für REG-Dateien festellen:");
                // Assigned in the installed branch and only logged; the rest of Main does not read
                // it.
                string oiProgPath;
                var hasOiInstalled = true;
                // Admin runs skip the lookup and treat the component as installed; every other
                // mode needs the component to be registered in the configuration database, or Main
                // exits with Error.
                if (callMode != OiRegisterCallMode.Admin)
                    hasOiInstalled = DmsConfigDb.IsComponentInstalled(DmsComponentId.Oi3);
                if (hasOiInstalled)
                {
                    oiProgPath = DmsConfigDb.GetComponentConfigPath(DmsComponentId.Oi3.ToString());
                    DmsTracer.TraceInformation($"      OI-KonfigPfad für REG-Dateien: {oiProgPath}");
                }
                else
                {
                    DmsTracer.TraceError("      Error bei 'OI-KonfigPfad für REG-Dateien festellen'");
                    SetDmsTracerLevel(defaultTraceLevel);
                    returnCode = Error;
                    return returnCode;
                }

                //User-Config-Pfad Trace-Dateien festellen:
                DmsTracer.TraceInformation("    OI-UserKonfigPfad für Trace-Files festellen:");
                // Both user paths must be non-empty because later log cleanup passes them to
                // DeleteFiles; an empty result ends the run with Error before any registry change.
                var oiUserConfigPath = DmsConfigDb.GetComponentUserConfigPath(DmsComponentId.Oi3.ToString());
                DmsTracer.TraceInformation($"      OI-User-KonfigPfad für REG-Dateien: {oiUserConfigPath}");
                if (string.IsNullOrEmpty(oiUserConfigPath))
                {
                    DmsTracer.TraceError("      Error bei 'OI-UserKonfigPfad festellen'");
                    SetDmsTracerLevel(defaultTraceLevel);
                    returnCode = Error;
                    return returnCode;
                }

                //User-Log-Pfad Trace-Dateien festellen:
                DmsTracer.TraceInformation("    OI-UserLogPfad für Trace-Files festellen:");
                var oiUserLogPath = DmsConfigDb.GetComponentUserLogPath(DmsComponentId.Oi3.ToString());
                DmsTracer.TraceInformation($"      OI-UserLogPfad für REG-Dateien: {oiUserLogPath}");
                if (string.IsNullOrEmpty(oiUserLogPath))
                {
                    DmsTracer.TraceError("      Error bei 'OI-UserLogPfad festellen'");
                    SetDmsTracerLevel(defaultTraceLevel);
                    returnCode = Error;
                    return returnCode;
                }

                //Client/Server
                DmsTracer.TraceInformation("    Client oder CoreServer-Einsatz von Register.exe?");
                // Two flags are read up front; if both components are installed, the client branch
                // wins because the core-server branch sits in its else part.
                var dmsPlattformWts = DmsConfigDb.IsComponentInstalled(DmsComponentId.DmsClient);
                var dmsPlattformCs = DmsConfigDb.IsComponentInstalled(DmsComponentId.DmsCore);
                // Stays NoDms when neither component is installed, which ends the run with Error
                // below.
                var dmsPlattform = OiRegisterPlattform.NoDms;
                var dmsProgPath = string.Empty;
                var dmsConfigPath = string.Empty;
                var programDataDmsPath = string.Empty;
                // Starts as the roaming application-data folder and is then replaced either by the
                // full path of an existing INI file or by an empty string; the empty string later
                // makes IsOiMsOffAwOff skip every per-application opt-out.
                var programIniPathDms = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // Client platform: the INI is looked up per user under the roaming
                // application-data folder, so a user who has never started the DMS client on this
                // machine gets an empty INI path.
                if (dmsPlattformWts)
                {
                    dmsPlattform = OiRegisterPlattform.Client;
                    DmsTracer.TraceInformation("      Plattform: register.exe wird auf Client / WTS Server ausgeführt");
                    dmsProgPath = DmsConfigDb.GetComponentProgPath(DmsComponentId.DmsClient.ToString());
                    dmsConfigPath = DmsConfigDb.GetComponentConfigPath(DmsComponentId.DmsClient.ToString());
                    programDataDmsPath = GetProgramDataDmsPath();
                    DmsTracer.TraceInformation("    Pfade:");
                    DmsTracer.TraceInformation($"      programPathDms: {dmsProgPath}");
                    DmsTracer.TraceInformation($"      configPathDms: {dmsConfigPath}");
                    DmsTracer.TraceInformation($"      ProgramDataDmsPath: {programDataDmsPath}");

                    // Example: with an application-data folder of C:\Users\x\AppData\Roaming, the
                    // file checked is C:\Users\x\AppData\Roaming\PELDEREL\INIS\SYS1.INI.
                    if (System.IO.File.Exists(programIniPathDms + "\\PELDEREL\\INIS\\SYS1.INI"))
                    {
                        programIniPathDms = programIniPathDms + "\\PELDEREL\\INIS\\SYS1.INI";
                        DmsTracer.TraceInformation($"      programIniPathDms:{programIniPathDms}");
                    }
                    else
                    {
                        programIniPathDms = string.Empty;
                        DmsTracer.TraceInformation("      programIniPathDms: Konnte nicht gefunden werden: '%appdata%\\PELDEREL\\INIS\\sys1.ini' --> User das erste mal auf System oder Neuinstallation!");
                    }
                }
                else
                {
                    // Core-server platform: the INI is the machine-wide PROGRAM.INI under the path
                    // returned by GetProgramDataDmsPath.
                    if (dmsPlattformCs)
                    {
                        dmsPlattform = OiRegisterPlattform.CoreServer;
                        DmsTracer.TraceInformation("      Plattform: register.exe wird auf CoreServer / AllInOne ausgeführt");
                        dmsProgPath = DmsConfigDb.GetComponentProgPath(DmsComponentId.DmsCore.ToString());
                        dmsConfigPath = DmsConfigDb.GetComponentConfigPath(DmsComponentId.DmsCore.ToString());
                        programDataDmsPath = GetProgramDataDmsPath();
                        DmsTracer.TraceInformation("      Pfade:");
                        DmsTracer.TraceInformation($"      programPathDms:{dmsProgPath}");
                        DmsTracer.TraceInformation($"      configPathDms:{dmsConfigPath}");
                        DmsTracer.TraceInformation($"      ProgramDataDmsPath:{programDataDmsPath}");

                        // If GetProgramDataDmsPath failed and returned an empty string, this
                        // checks "\PROGRAM.INI" relative to the current drive instead.
                        if (System.IO.File.Exists(programDataDmsPath + "\\PROGRAM.INI"))
                        {
                            programIniPathDms =programDataDmsPath + "\\PROGRAM.INI";
                            DmsTracer.TraceInformation($"      programIniPathDms:{programIniPathDms}");
                        }
                        else
                        {
                            programIniPathDms = string.Empty;
                            DmsTracer.TraceError("      Error bei '%appdata%\\PELDEREL\\INIS\\sys1.ini feststellen'");
                        }
                    }
                }
                // The paths found above are not checked here, only the platform; an empty INI path
                // still lets the run continue.
                if (dmsPlattform == OiRegisterPlattform.NoDms)
                {
                    DmsTracer.TraceError("      Error: Plattform = NoDMS --> kein Client/Server ...");
                    SetDmsTracerLevel(defaultTraceLevel);
                    returnCode = Error;
                    return returnCode;
                }

                // MSOff - Versionen ermitteln
                DmsTracer.TraceInformation("  MS Off Version feststellen:");

                //MS Word Version ermittleln
                DmsTracer.TraceInformation("    MS WordVersion feststellen:");
                // Word's version decides Word, Excel and PowerPoint together in RegOi, so it
                // stands for the whole suite apart from Outlook.
                var curWordVers = GetActivMsWordVers();
                var validWordVers = false;
                // Version 14 and later is accepted. Older and unknown versions only log an error
                // and leave validWordVers false, so the run continues without activating the
                // Word-side add-ins.
                switch (curWordVers)
                {
                    case MsWordVers.WordSmaller2000:
                    case MsWordVers.Word2000Vers9:
                    case MsWordVers.WordXpVers10:
                    case MsWordVers.Word2003Vers11:
                    case MsWordVers.Word2007Vers12:
                        DmsTracer.TraceError($"    GetActivMSWordVers(): liefert unzulässige MS Word Version!!! Value: {curWordVers} - OI wird zwar installiert, aber nicht aktiviert!");
                        break;
                    case MsWordVers.Word2010Vers14:
                    case MsWordVers.Word2013Vers15:
                    case MsWordVers.Word2016Vers16:
                    case MsWordVers.WordGreater2016:
                        DmsTracer.TraceInformation($"    GetActivMSWordVers(): liefert zulässige MS Word Version - Value: {curWordVers}");
                        validWordVers = true;
                        break;
                    default:
                        DmsTracer.TraceError($"    GetActivMSWordVers(): liefert unzulässige MS Word Version!!! Value: {curWordVers} - OI wird zwar installiert, aber nicht aktiviert!");
                        break;
                }

                //MS Outlook Version ermittleln
                DmsTracer.TraceInformation("    MS OutlookVersion feststellen:");
                // Read before the bitness check, because CheckMsOffIsX64Version picks the
                // versioned registry key from this value.
                var curOutlookVers = GetActivMsOutlookVers();

                // A 64-bit Office ends the run with Error before any legacy cleanup, log deletion
                // or registration; at that point no registry key has been written or removed.
                if (CheckMsOffIsX64Version(curOutlookVers))
                {
                    DmsTracer.TraceError($"    Die vorhandene MSOff-Version ({curOutlookVers}) ist eine x64-Version. Die OI kann nur mit einer x86-MSOff-Version (32-Bit-Version) zusammenarbeiten!!!!");
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");

                    SetDmsTracerLevel(defaultTraceLevel);

                    returnCode = Error;
                    return returnCode;
                }

                // The same acceptance rule as for Word: only Outlook versions 14 and above set
                // validOutlookVers, which gates the Outlook add-in key alone.
                var validOutlookVers = false;
                switch (curOutlookVers)
                {
                    case MsOutlookVers.OutlookSmaller2000:
                    case MsOutlookVers.Outlook2000Vers9:
                    case MsOutlookVers.OutlookXpVers10:
                    case MsOutlookVers.Outlook2003Vers11:
                    case MsOutlookVers.Outlook2007Vers12:
                        DmsTracer.TraceError($"    GetActivMSOutlookVers(): liefert unzulässige MS Outlook Version!!! Value: {curOutlookVers} - OI wird zwar installiert, aber nicht aktiviert!");
                        break;
                    case MsOutlookVers.Outlook2010Vers14:
                    case MsOutlookVers.Outlook2013Vers15:
                    case MsOutlookVers.Outlook2016Vers16:
                    case MsOutlookVers.OutlookGreater2016:
                        DmsTracer.TraceInformation($"    GetActivMSOutlookVers(): liefert zulässige MS Outlook Version - Value: {curOutlookVers}");
                        validOutlookVers = true;
                        break;
                    default:
                        DmsTracer.TraceError($"    GetActivMSOutlookVers(): liefert unzulässige MS Outlook Version!!! Value: {curOutlookVers} - OI wird zwar installiert, aber nicht aktiviert!");
                        break;
                }

                DmsTracer.TraceInformation("  Altlasten aufräumen");
                DmsTracer.TraceInformation("   userspez. OI3-Einträge abräumen: HKEY_CURRENT_USER\\Software\\SAPERION Client Integration");

                //Änderungen am HKEY_CURRENT_USERs SAPERION Client Integration\x für Vorgänger OI3 - Probleme mit Deinstall 
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\Deutsch");
                // Child keys under the legacy client-integration key are removed first and the
                // parent key last, so the parent no longer has these children when it is deleted.
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\English");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\Excel");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\MsOffice");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\Outlook");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\Outlook.Folders");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\PowerPoint");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration\Word");
                Reg.DeleteRegistrySubKey(@"Software\SAPERION Client Integration");

                // Log-Files aufräumen
                var traceFilesAge = 0;
                try
                {
                    DmsTracer.TraceInformation("  userspezifische OI-Logs aufräumen");
                    // The retention value comes from the shared OI settings service; zero or a
                    // negative value turns log cleanup off entirely.
                    traceFilesAge = OiSettingsService.OiSettings.InfrastructureSettings.DaysToRetainLogfiles;
                    if (traceFilesAge > 0)
                    {
                        // The log and user-config folders are cleaned separately with the same age
                        // limit; the boolean result of DeleteFiles only chooses between the
                        // success and the failure trace line.
                        if (FileServicesProvider.DeleteFiles(oiUserLogPath, traceFilesAge))
                            DmsTracer.TraceInformation($"   Log-Files unter %localappdata%\\TORDEREL\\LOG\\K0000180\\*.*, welche älter als {traceFilesAge} Tage sind, wurden gelöscht!");
                        else
                            DmsTracer.TraceError($"   Log-Files unter %localappdata%\\TORDEREL\\LOG\\K0000180\\*.*, welche älter als {traceFilesAge} Tage sind, konnten NICHT gelöscht werden!");

                        if (FileServicesProvider.DeleteFiles(oiUserConfigPath, traceFilesAge))
                            DmsTracer.TraceInformation($"   Log-Files unter %appdata%\\TORDEREL\\KONFIG\\K0000180\\*.*, welche älter als {traceFilesAge} Tage sind, wurden gelöscht!");
                        else
                            DmsTracer.TraceError($"   Log-Files unter %appdata%\\TORDEREL\\KONFIG\\K0000180\\*.*, welche älter als {traceFilesAge} Tage sind, konnten NICHT gelöscht werden!");
                    }
                }
                catch (Exception ex)
                {
                    // The catch is local to the cleanup, so a failed deletion or a settings read
                    // that throws does not stop the registry work that follows.
                    DmsTracer.TraceError($"Log-Files unter %appdata%\\TORDEREL\\KONFIG\\K0000180\\*.* oder %localappdata%\\TORDEREL\\LOG\\K0000180\\*.* konnten NICHT vollständig gelöscht werden, welche älter als {traceFilesAge} Tage sind! Exception: " + ex);                    
                }

                // The modes are tested in order, each with its own return. The targeted modes
                // (InstallOi, UninstallOi, UninstallOi3, IndexWertUebergabe, Phx2Dms) run before
                // the active-DMS check, while Uninstall, Admin and NoParam depend on it.
                DmsTracer.TraceInformation($"  CallMode abarbeiten: {callMode}");
                //Prüfen auf Aufrufparameter
                if (callMode == OiRegisterCallMode.InstallOi)
                {
                    // Writes only the add-in keys whose version flag is true; InstallOi removes no
                    // legacy add-in keys apart from the shared cleanup above.
                    RegOi(validWordVers, validOutlookVers);

                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                if (callMode == OiRegisterCallMode.UninstallOi)
                {
                    UnRegOi();
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                if (callMode == OiRegisterCallMode.UninstallOi3)
                {
                    UnRegOi3();
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                if (callMode == OiRegisterCallMode.UninstallIndexWertUebergabe)
                {
                    UnRegIndexwertuebergabe();
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }
                if (callMode == OiRegisterCallMode.UninstallPhx2Dms)
                {
                    UnRegPhx2Dms();
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                // Gate for the remaining modes: if the active marker key is missing, Uninstall,
                // Admin and NoParam all do the same thing, which is to remove the current and
                // legacy add-ins and return NoError.
                if (!CheckPeldeRelActive())
                {
                    UnRegOi();
                    UnRegOi3();
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                // Full removal: the current-user add-ins plus the Indexwert and Phx2Dms add-ins,
                // including their entries under HKEY_LOCAL_MACHINE.
                if (callMode == OiRegisterCallMode.Uninstall)
                {
                    UnRegOi();
                    UnRegOi3();
                    UnRegIndexwertuebergabe();
                    UnRegPhx2Dms();
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                // The install-time path: legacy and machine-wide add-ins are removed first, then
                // RegOi writes the current add-ins, and then the INI opt-outs may delete some of
                // them again.
                if (callMode == OiRegisterCallMode.Admin)
                {
                    // The machine-wide variants of the unregister routines are used here, unlike
                    // NoParam, which uses the current-user variants.
                    UnRegOi3();
                    UnRegIndexwertuebergabe();
                    UnRegPhx2Dms();

                    //Anpassung für OI auf MSOff-Versionen ab 2010 (14.0)
                    if (validWordVers || validOutlookVers)
                    {
                        // Registration has to come before the opt-out checks: IsOiMsOffAwOff
                        // deletes keys that RegOi has just written, and the reverse order would
                        // leave the opted-out add-ins active.
                        RegOi(validWordVers, validOutlookVers);

                        // Each call reads one key from the MSOffice.Setup section; an empty INI
                        // path makes all four calls only trace and return.
                        IsOiMsOffAwOff(programIniPathDms, "OI3WORD");
                        IsOiMsOffAwOff(programIniPathDms, "OI3EXCEL");
                        IsOiMsOffAwOff(programIniPathDms, "OI3POWERPOINT");
                        IsOiMsOffAwOff(programIniPathDms, "OI3OUTLOOK");
                    }
                    else
                    {
                        // With neither version valid, any existing current add-in keys are removed
                        // so that an unsupported Office does not keep loading them.
                        UnRegOi();
                    }
                    
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }

                // The logon path: it does the same as Admin, except that Indexwert and Phx2Dms are
                // removed from the current user's keys only.
                if (callMode == OiRegisterCallMode.NoParam)
                {
                    // Legacy cleanup runs at every logon before registration, so old add-in keys
                    // left in a user profile are cleared each time.
                    UnRegOi3();
                    UnRegIndexwertuebergabeCurrentUser();
                    UnRegPhx2DmsCurrentUser();

                    //Anpassung für OI auf MSOff-Versionen ab 2010 (14.0)
                    if (validWordVers || validOutlookVers)
                    {
                        RegOi(validWordVers, validOutlookVers);

                        IsOiMsOffAwOff(programIniPathDms, "OI3WORD");
                        IsOiMsOffAwOff(programIniPathDms, "OI3EXCEL");
                        IsOiMsOffAwOff(programIniPathDms, "OI3POWERPOINT");
                        IsOiMsOffAwOff(programIniPathDms, "OI3OUTLOOK");
                    }
                    else
                    {
                        UnRegOi();
                    }
                    DmsTracer.TraceInformation($"END Register.exe --> RC: {returnCode} \t (0 = ok; 1 = Fehler)");
                    SetDmsTracerLevel(defaultTraceLevel);
                    return returnCode;
                }
            }
            catch (Exception ex)
            {
                // Any exception that no inner handler catches ends up here; the exit code becomes
                // Error and the details are shown on the console with a 15-second pause.
                returnCode = Error;

                DmsTracer.TraceError($"Fehler im Register.exe aufgetreten - Exception: {ex}");

                Console.Title = "Register.exe für TORDEREL DMS Officeintegration (OI)";
                Console.Beep();
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                Console.WriteLine(" ");
                Console.WriteLine("Beim Aufruf von Register.exe für die TORDEREL DMS Officeintegration");
                Console.WriteLine("ist ein Fehler aufgetreten!");
                Console.WriteLine(" ");
                Console.WriteLine($"Technische Details: {ex}");
                Console.WriteLine(" ");
                Console.WriteLine("Diese Anwendung wird in wenigen Sekunden geschlossen.");
                Console.WriteLine(" ");
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                System.Threading.Thread.Sleep(15000);

                SetDmsTracerLevel(defaultTraceLevel);
                return returnCode;
            }
            
            // Reached only if callMode matches none of the branches above; it restores the saved
            // level and returns the current code.
            SetDmsTracerLevel(defaultTraceLevel);
            return returnCode; 
        }
        
        //FileServicesProvider
        private static IFileServicesProvider FileServicesProvider => _fileServicesProvider ?? (_fileServicesProvider = DmsServiceProvider.GetService<IFileServicesProvider>());

        /// <summary>
        /// Resolved from the service provider on first access and cached; no service is resolved
        /// when the run exits before log cleanup.
        /// </summary>
        private static IOiSettingsService OiSettingsService => _settingsService ?? (_settingsService = DmsServiceProvider.GetService<IOiSettingsService>());

        #region DMS Stuff

        /// <summary>
        /// Builds the upper-cased common application-data folder with the DMS subfolder appended.
        /// Returns an empty string if the lookup throws, which callers then see as an INI file that
        /// does not exist.
        /// </summary>
        public static string GetProgramDataDmsPath()
        {
            try
            {
                // Example: with C:\ProgramData as the folder, the result is
                // C:\PROGRAMDATA\PELDEREL.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).ToUpper() + "\\PELDEREL";
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"Fehler in getProgramDataDmsPath() aufgetreten - ex.description: {ex}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Overrides the tracing settings for this run under the current user. The exceptionTrace
        /// value is written only when the key already exists; when the key is created, only Level
        /// and Enabled are set.
        /// </summary>
        private static void SetDmsTracerLevelForRegisterExe(string level, string exceptionTrace)
        {
            try
            {
                var reg = Registry.CurrentUser;
                // Opened writable (second argument true) because three values are changed; a null
                // result means the key does not exist yet.
                var regTracingKey = reg.OpenSubKey("SOFTWARE\\CynoTro\\Components\\K0000180\\Versions\\1.0\\Settings\\Tracing", true); //true -> Schreiboption
                if (regTracingKey != null)
                {
                    regTracingKey.SetValue("Level", level);
                    regTracingKey.SetValue("Enabled", "True");
                    regTracingKey.SetValue("ExceptionTrace", exceptionTrace);
                }
                else //wenn nicht vorhanden, dann hart per Code anlegen ... 
                {
                    // Creates the key when it is missing; the permission-check mode asks for
                    // read-write access to the subtree.
                    regTracingKey = reg.CreateSubKey(@"SOFTWARE\\CynoTro\\Components\\K0000180\\Versions\\1.0\\Settings\\Tracing", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (regTracingKey != null)
                    {
                        regTracingKey.SetValue("Level", level);
                        regTracingKey.SetValue("Enabled", "True");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only shown on the console with a 15-second pause and are not
                // rethrown, so Main goes on with whatever tracing settings are present.
                Console.Title = "Register.exe für TORDEREL DMS Officeintegration (OI)";
                Console.Beep();
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                Console.WriteLine(" ");
                Console.WriteLine("Beim Aufruf von Register.exe für die TORDEREL DMS Officeintegration");
                Console.WriteLine("ist ein Fehler aufgetreten!");
                Console.WriteLine(" ");
                Console.WriteLine($"Technische Details: {ex}");
                Console.WriteLine(" ");
                Console.WriteLine("Diese Anwendung wird in wenigen Sekunden geschlossen.");
                Console.WriteLine(" ");
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                System.Threading.Thread.Sleep(15000);
            }
        }

        /// <summary>
        /// Writes back the level that was saved at start. If the key is gone, it recreates the key
        /// and also sets Enabled to "True", which leaves tracing enabled.
        /// </summary>
        private static void SetDmsTracerLevel(string level)
        {
            try
            {
                var reg = Registry.CurrentUser;
                var regTracingKey = reg.OpenSubKey("SOFTWARE\\CynoTro\\Components\\K0000180\\Versions\\1.0\\Settings\\Tracing", true); //true -> Schreiboption
                if (regTracingKey != null)
                {
                    regTracingKey.SetValue("Level", level);
                }
                else //wenn nicht vorhanden, dann hart per Code anlegen ... 
                {
                    regTracingKey = reg.CreateSubKey(@"SOFTWARE\\CynoTro\\Components\\K0000180\\Versions\\1.0\\Settings\\Tracing", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (regTracingKey != null)
                    {
                        regTracingKey.SetValue("Level", level);
                        regTracingKey.SetValue("Enabled", "True");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Title = "Register.exe für TORDEREL DMS Officeintegration (OI)";
                Console.Beep();
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                Console.WriteLine(" ");
                Console.WriteLine("Beim Aufruf von Register.exe für die TORDEREL DMS Officeintegration");
                Console.WriteLine("ist ein Fehler aufgetreten!");
                Console.WriteLine(" ");
                Console.WriteLine($"Technische Details: {ex}");
                Console.WriteLine(" ");
                Console.WriteLine("Diese Anwendung wird in wenigen Sekunden geschlossen.");
                Console.WriteLine(" ");
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                System.Threading.Thread.Sleep(15000);
            }
        }

        /// <summary>
        /// Looks up the current tracing level in a fixed order: the current user's key, then the
        /// 32-bit view under HKEY_LOCAL_MACHINE, and finally the literal "Error". Any exception
        /// also yields "Error", after a console message and a 15-second pause.
        /// </summary>
        private static string GetDmsTracerLevelForOiCurrentUser()
        {
            try
            {
                string returnValue;

                //erst HKEY_CURRENT_USER Pfad versuchen

                var regTracingKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\CynoTro\\Components\\K0000180\\Versions\\1.0\\Settings\\Tracing", false);
                // The HKEY_LOCAL_MACHINE key is consulted only when the current-user key is
                // missing entirely, not when it exists without a Level value.
                if (regTracingKey != null)
                {
                    returnValue=  (regTracingKey.GetValue("Level").ToString());
                }
                else //dann HKEY_LOCAL_MACHINE-Pfad versuchen
                {
                    //dann HKEY_LOCAL_MACHINE Pfad versuchen
                    var regTracingKeyHklm = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\CynoTro\\Components\\K0000180\\Versions\\1.0\\Settings\\Tracing", false);
                    if (regTracingKeyHklm != null)
                    {
                        returnValue = (regTracingKeyHklm.GetValue("Level").ToString());
                    }
                    else //im Notfall ein Default
                    {
                        // Fallback used when neither key exists; it is the same value that Main
                        // preset before the lookup.
                        returnValue = "Error";
                    }
                }
                return (returnValue);
            }
            catch (Exception ex)
            {
                Console.Title = "Register.exe für TORDEREL DMS Officeintegration (OI)";
                Console.Beep();
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                Console.WriteLine(" ");
                Console.WriteLine("Beim Aufruf von Register.exe für die TORDEREL DMS Officeintegration");
                Console.WriteLine("ist ein Fehler aufgetreten!");
                Console.WriteLine(" ");
                Console.WriteLine($"TraceLevel konnte nicht ausgelesen werden - Technische Details: {ex}");
                Console.WriteLine(" ");
                Console.WriteLine("Diese Anwendung wird in wenigen Sekunden geschlossen.");
                Console.WriteLine(" ");
                Console.WriteLine("------------------------------- Fehler -------------------------------");
                System.Threading.Thread.Sleep(15000);
                return ("Error");
            }
        }

        /// <summary>
        /// Applies one per-application opt-out from the INI file, reading the given key from
        /// section MSOffice.Setup. The add-in key for that application is deleted only when the
        /// value is present and converts to false; empty values, true values and failures all leave
        /// the registration in place.
        /// </summary>
        private static void IsOiMsOffAwOff(string iniFileName, string oi3OfficeAw)
        {
            try
            {
                // An empty path means no INI file was found in Main, so nothing can be read and
                // the add-in stays registered.
                if (string.IsNullOrEmpty(iniFileName))
                {
                    DmsTracer.TraceInformation("\t IsOiMSOffAwOff() bei " + oi3OfficeAw + " kann nicht ermittelt werden, da aktuell kein Zugriff auf die notwendige INI-Datei existiert!");
                    return;
                }

                var iniValue = IniFile.Read(iniFileName, "MSOffice.Setup", oi3OfficeAw, string.Empty, 50);
                // A missing or whitespace-only entry is treated as no opt-out.
                if (string.IsNullOrWhiteSpace(iniValue))
                {
                    DmsTracer.TraceInformation("\t IsOiMSOffAwOff() bei " + oi3OfficeAw + " ergibt, dass die OI hierfür nicht ausgeschaltet werden soll. Somit keine Deaktivierung notwendig.");
                    return;
                }

                // The text-to-bool conversion is delegated to the DMS type converter; if it
                // throws, the catch below only logs, so the add-in stays registered.
                if (!DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(iniValue))
                {
                    // The key name is upper-cased before matching; Outlook's key ends in
                    // OutlookConnect rather than Connect, matching the key that RegOi writes for
                    // Outlook.
                    switch (oi3OfficeAw.ToUpper())
                    {
                        case "OI3WORD":
                            Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect");
                            break;
                        case "OI3EXCEL":
                            Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect");
                            break;
                        case "OI3POWERPOINT":
                            Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect");
                            break;
                        case "OI3OUTLOOK":
                            Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect");
                            break;
                        // An unknown application name deletes nothing, but the "switched off"
                        // trace below is still written because it follows the switch.
                        default:
                            DmsTracer.TraceError("\t IsOiMSOffAwOff() bei " + oi3OfficeAw + " ergibt, dass die MS-Off-AW " + oi3OfficeAw + " NICHT von der OI erkannt wird!!!");
                            break;
                    }

                    //Der Keys werden nur entfernt, wenn der Eintrag vorhanden ist und nach dem Auslesen und Konvertierung zu bool auf false steht.

                    DmsTracer.TraceInformation("\t IsOiMSOffAwOff() bei " + oi3OfficeAw + " ergibt, dass der Value von " + oi3OfficeAw + " auf False steht, somit die OI hierfür abgeschaltet wurde!");
                }
                else
                {
                    DmsTracer.TraceInformation("\t IsOiMSOffAwOff() bei " + oi3OfficeAw + " ergibt, dass der Value von " + oi3OfficeAw + " auf True steht, somit kein Abschalten erforderlich ist!");
                }
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t Fehler in IsOiMSOffAwOff() aufgetreten - ex.description: {ex}");
            }
        }

        #endregion

        #region OI Stuff

        /// <summary>
        /// True when the ACTIVE key exists under ODMA32 in HKEY_CLASSES_ROOT; Main uses this to
        /// decide whether Uninstall, Admin and NoParam do their own work or only remove the
        /// add-ins.
        /// </summary>
        private static bool CheckPeldeRelActive()
        {
            var regPeldeRelActiveKey = Reg.ExistsRegistryKey(@"HKCR\ODMA32\PELDEREL\ACTIVE");
            return (regPeldeRelActiveKey);
        }

        /// <summary>
        /// Maps the CurVer ProgID of Word.Application to a version bucket. A missing value, an
        /// unrecognized suffix or an exception all give NoneWordInstall, which Main treats as
        /// invalid.
        /// </summary>
        private static MsWordVers GetActivMsWordVers()
        {
            try
            {
                // The value name is empty, so the key's default value is read; Convert.ToString
                // turns a null result into an empty string, which falls to the default case.
                var curWordVers = Convert.ToString(Reg.GetRegistryValue(@"HKEY_CLASSES_ROOT", @"Word.Application\CurVer", string.Empty));
                DmsTracer.TraceInformation($"    GetActivMSWordVers() - Registry-Value: {curWordVers}");

                var returnValue = MsWordVers.NoneWordInstall;
                // Example: "Word.Application.16" is upper-cased to "WORD.APPLICATION.16" and maps
                // to Word2016Vers16. Suffixes 6–8 share one bucket and 17–19 share another; 13 has
                // no case.
                switch (curWordVers.ToUpper())
                {
                    case "WORD.APPLICATION.6":
                    case "WORD.APPLICATION.7":
                    case "WORD.APPLICATION.8":
                        returnValue = MsWordVers.WordSmaller2000;
                        break;
                    case "WORD.APPLICATION.9":
                        returnValue = MsWordVers.Word2000Vers9;
                        break;
                    case "WORD.APPLICATION.10":
                        returnValue = MsWordVers.WordXpVers10;
                        break;
                    case "WORD.APPLICATION.11":
                        returnValue = MsWordVers.Word2003Vers11;
                        break;
                    case "WORD.APPLICATION.12":
                        returnValue = MsWordVers.Word2007Vers12;
                        break;
                    case "WORD.APPLICATION.14":
                        returnValue = MsWordVers.Word2010Vers14;
                        break;
                    case "WORD.APPLICATION.15":
                        returnValue = MsWordVers.Word2013Vers15;
                        break;
                    case "WORD.APPLICATION.16":
                        returnValue = MsWordVers.Word2016Vers16;
                        break;
                    case "WORD.APPLICATION.17":
                    case "WORD.APPLICATION.18":
                    case "WORD.APPLICATION.19":
                        returnValue = MsWordVers.WordGreater2016;
                        break;
                    // This early return skips the trace of the mapped result, so unknown values
                    // appear only in the raw-value trace line above.
                    default:
                        return MsWordVers.NoneWordInstall;
                }

                DmsTracer.TraceInformation($"    GetActivMSWordVers() - Return: {returnValue}");
                return (returnValue);
            }
            catch (Exception)
            {
                DmsTracer.TraceInformation($"    GetActivMSWordVers() - Return: {MsWordVers.NoneWordInstall}");
                return (MsWordVers.NoneWordInstall);
            }
        }

        /// <summary>
        /// Works like GetActivMsWordVers but for the Outlook.Application CurVer ProgID, with the
        /// same suffix buckets; every failure gives NoneOutlookInstall.
        /// </summary>
        private static MsOutlookVers GetActivMsOutlookVers()
        {
            try
            {
                var curOutlookVers = Convert.ToString(Reg.GetRegistryValue(@"HKEY_CLASSES_ROOT", @"Outlook.Application\CurVer", string.Empty));
                DmsTracer.TraceInformation($"    GetActivMSOutlookVers() - Registry-Value: {curOutlookVers}");

                var returnValue = MsOutlookVers.NoneOutlookInstall;
                // Example: "Outlook.Application.15" is upper-cased and maps to Outlook2013Vers15,
                // which is then used to pick the 15.0 key in CheckMsOffIsX64Version.
                switch (curOutlookVers.ToUpper())
                {
                    case "OUTLOOK.APPLICATION.6":
                    case "OUTLOOK.APPLICATION.7":
                    case "OUTLOOK.APPLICATION.8":
                        returnValue = MsOutlookVers.OutlookSmaller2000;
                        break;
                    case "OUTLOOK.APPLICATION.9":
                        returnValue = MsOutlookVers.Outlook2000Vers9;
                        break;
                    case "OUTLOOK.APPLICATION.10":
                        returnValue = MsOutlookVers.OutlookXpVers10;
                        break;
                    case "OUTLOOK.APPLICATION.11":
                        returnValue = MsOutlookVers.Outlook2003Vers11;
                        break;
                    case "OUTLOOK.APPLICATION.12":
                        returnValue = MsOutlookVers.Outlook2007Vers12;
                        break;
                    case "OUTLOOK.APPLICATION.14":
                        returnValue = MsOutlookVers.Outlook2010Vers14;
                        break;
                    case "OUTLOOK.APPLICATION.15":
                        returnValue = MsOutlookVers.Outlook2013Vers15;
                        break;
                    case "OUTLOOK.APPLICATION.16":
                        returnValue = MsOutlookVers.Outlook2016Vers16;
                        break;
                    case "OUTLOOK.APPLICATION.17":
                    case "OUTLOOK.APPLICATION.18":
                    case "OUTLOOK.APPLICATION.19":
                        returnValue = MsOutlookVers.OutlookGreater2016;
                        break;
                    default:
                        return MsOutlookVers.NoneOutlookInstall;
                }

                DmsTracer.TraceInformation($"    GetActivMSOutlookVers() - Return: {returnValue}");
                return (returnValue);
            }
            catch (Exception)
            {
                DmsTracer.TraceInformation($"    GetActivMSOutlookVers() - Return: {MsOutlookVers.NoneOutlookInstall}");
                return (MsOutlookVers.NoneOutlookInstall);
            }
        }

        /// <summary>
        /// Returns true only when a Bitness value of "x64" is found. It first reads the versioned
        /// Outlook key through the Reg helper; if that gives nothing, it opens the 64-bit registry
        /// view directly. Any other outcome, including exceptions, returns false.
        /// </summary>
        private static bool CheckMsOffIsX64Version(MsOutlookVers curVers)
        {
            try
            {
                // Stays empty for versions outside 14–16, which then skip both lookups and end in
                // the fallback false at the bottom.
                var outV = string.Empty;
                switch (curVers)
                {
                    case MsOutlookVers.Outlook2010Vers14:
                        outV = Convert.ToString(Reg.GetRegistryValue(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Office\14.0\Outlook", "Bitness"));
                        break;
                    case MsOutlookVers.Outlook2013Vers15:
                        outV = Convert.ToString(Reg.GetRegistryValue(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Office\15.0\Outlook", "Bitness"));
                        break;
                    case MsOutlookVers.Outlook2016Vers16:
                        outV = Convert.ToString(Reg.GetRegistryValue(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Office\16.0\Outlook", "Bitness"));
                        break;
                    default:
                        DmsTracer.TraceError($"    CheckMSOffIsX64Version(): wurde mit falschen Par gerufen!!! Value: {curVers}");
                        break;
                }

                // Reads "x64" or "x86" case-insensitively and ends the check at once; any other
                // non-empty value skips the 64-bit lookup and falls to the final false.
                if (outV.ToUpper() == "X64")
                {
                    DmsTracer.TraceInformation($"    CheckMSOffIsX64Version({curVers}) liefert: True");
                    return true;
                }
                if (outV.ToUpper() == "X86")
                {
                    DmsTracer.TraceInformation($"    CheckMSOffIsX64Version({curVers}) liefert: False");
                    return (false);
                }

                // An empty value means the Reg lookup did not find Bitness. Example: a 32-bit
                // process sees the 32-bit registry view, where a 64-bit Office may leave no such
                // value, so the 64-bit view is opened explicitly.
                if (string.IsNullOrEmpty(outV))
                {
                    // The base key is disposed at the end of the using block; the subkey opened
                    // from it is closed explicitly.
                    using (var regKeyView64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    {
                        var keyName = string.Empty;
                        switch (curVers)
                        {
                            case MsOutlookVers.Outlook2010Vers14:
                                keyName = @"Software\Microsoft\Office\14.0\Outlook";
                                break;
                            case MsOutlookVers.Outlook2013Vers15:
                                keyName = @"Software\Microsoft\Office\15.0\Outlook";
                                break;
                            case MsOutlookVers.Outlook2016Vers16:
                                keyName = @"Software\Microsoft\Office\16.0\Outlook";
                                break;
                            default:
                                DmsTracer.TraceError($"    CheckMSOffIsX64Version(): wurde mit falschen Par gerufen!!! Value: {curVers}");
                                break;
                        }

                        if (!string.IsNullOrEmpty(keyName))
                        {
                            // try to get a Subkey with specified keyName into the parent object.
                            var subKeyO = regKeyView64?.OpenSubKey(keyName);
                            var bitNess = subKeyO?.GetValue("Bitness", null);
                            subKeyO?.Close();
                            // The null check runs before ToString; example: a Bitness value of
                            // "x64" returns true, while "x86" or a missing value falls through to
                            // false.
                            if ((bitNess != null) && (bitNess.ToString().ToUpper() == "X64"))
                            {
                                DmsTracer.TraceInformation($"    CheckMSOffIsX64Version({curVers}) liefert: True");
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"Beim Feststellen ob MSOff-Version eine x64-Version ist - trat ein Fehler auf - ex.description: {ex}");
            }
            // Shared exit for every case without a positive x64 result, including caught
            // exceptions.
            DmsTracer.TraceInformation($"    CheckMSOffIsX64Version({curVers}) liefert aus der Not heraus: False");
            return (false);
        }

        //create/overwrite userspezifisch
        private static void RegOi(bool validWordVers, bool validOutlookVers)
        {
            // Writes Description, FriendlyName and LoadBehavior under the current user's Office
            // Addins keys and overwrites existing values. Word, Excel and PowerPoint all depend on
            // the Word flag; Outlook depends only on its own flag. One try covers every write, so
            // a failing write skips all the ones after it.
            try
            {
                DmsTracer.TraceInformation("\t Registering der OI beginnt:");

                // Example: Word 2016 with Outlook 2007 gives validWordVers true and
                // validOutlookVers false, so the three Connect keys are written and no Outlook key
                // is written.
                if (validWordVers)
                {
                    DmsTracer.TraceInformation("\t\t im Word-Kontext:");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "Description", "TORDEREL DMS classic Office Integration for Word 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "FriendlyName", "TORDEREL DMS classic Office Integration for Word 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "LoadBehavior", "00000003", RegistryValueKind.DWord);

                    DmsTracer.TraceInformation("\t\t im Excel-Kontext:");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "Description", "TORDEREL DMS classic Office Integration for Excel 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "FriendlyName", "TORDEREL DMS classic Office Integration for Excel 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "LoadBehavior", "00000003", RegistryValueKind.DWord);

                    DmsTracer.TraceInformation("\t\t im POWERPOINT-Kontext:");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "Description", "TORDEREL DMS classic Office Integration for PowerPoint 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "FriendlyName", "TORDEREL DMS classic Office Integration for PowerPoint 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect",
                        "LoadBehavior", "00000003", RegistryValueKind.DWord);
                }

                if (validOutlookVers)
                {
                    DmsTracer.TraceInformation("\t\t im Outlook-Kontext:");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect",
                        "Description", "TORDEREL DMS classic Office Integration for Outlook 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect",
                        "FriendlyName", "TORDEREL DMS classic Office Integration for Outlook 2010/2013/2016");
                    Reg.SetRegistryValue("HKEY_CURRENT_USER", @"Software\Microsoft\Office\Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect",
                        "LoadBehavior", "00000003", RegistryValueKind.DWord);
                }

                DmsTracer.TraceInformation("\t Registering der OI beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"Bei der Aktivierung der OI sind Probleme aufgetreten - ex.description: {ex}");
            }
        }

        //delte userspezifisch
        private static void UnRegOi()
        {
            // Deletes the four current add-in keys that RegOi writes. All deletions share one try,
            // so an exception thrown by one of them skips those that follow.
            try
            {
                DmsTracer.TraceInformation("\t DeRegistering der OI beginnt:");

                DmsTracer.TraceInformation("\t\t im Word-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect");

                DmsTracer.TraceInformation("\t\t im Excel-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect");

                DmsTracer.TraceInformation("\t\t im Powerpoiont-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect");

                DmsTracer.TraceInformation("\t\t im Outlookt-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect");

                DmsTracer.TraceInformation("\t DeRegistering der OI beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t\t Bei der DeAktivierung der OI sind Probleme aufgetreten - ex.description: {ex}");
            }
        }

        //delte userspezifisch
        private static void UnRegOi3()
        {
            // Removes the older generation of add-in keys for each Office application, with one
            // key per product generation. Each Main path that registers the current add-ins calls
            // this first.
            try
            {
                DmsTracer.TraceInformation("\t Unregistering der VB-OI3 begonnen:");

                DmsTracer.TraceInformation("\t\t im Word2007-2016-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Word\Addins\SAOI2007.Connect");

                DmsTracer.TraceInformation("\t\t im Word2003-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Word\Addins\OI3Word.Connect");

                DmsTracer.TraceInformation("\t\t im Excel2007-2016-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Excel\Addins\SAOI2007.Connect");

                DmsTracer.TraceInformation("\t\t im Excel2003-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Excel\Addins\OI3Excel.Connect");

                DmsTracer.TraceInformation("\t\t im POWERPOINT2007-2016-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Powerpoint\Addins\SAOI2007.Connect");

                DmsTracer.TraceInformation("\t\t im POWERPOINT2003-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Powerpoint\Addins\OI3Powerpoint.Connect");

                DmsTracer.TraceInformation("\t\t im Outlook2010-2016-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Outlook\Addins\SAOL2010.Connect");

                DmsTracer.TraceInformation("\t\t im Outlook2007-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Outlook\Addins\SAOL2007.Connect");

                DmsTracer.TraceInformation("\t\t im Outlook2003-Kontext:");
                Reg.DeleteRegistrySubKey(@"Software\Microsoft\Office\Outlook\Addins\OI3Outlook.Connect");

                DmsTracer.TraceInformation("\t Unregistering der VB-OI3 beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t\t Fehler in UnRegOI3() aufgetreten - ex.description: {ex}");
            }
        }

        //delte per LocalMachine (falls vorhanden und Wow6432Node getrennt behandeln)
        private static void UnRegIndexwertuebergabe()
        {
            // Removes the Indexwert add-ins in two places: the 32-bit view path under
            // HKEY_LOCAL_MACHINE, named explicitly, and the same path without a hive argument
            // through the helper's other overload. Only the Admin and Uninstall paths call this
            // variant.
            try
            {
                DmsTracer.TraceInformation("\t Unregistering der VB-Indexwert-Übergabe begonnen:");

                DmsTracer.TraceInformation("\t\t im Word-Kontext:");
                Reg.DeleteRegistrySubKey(@"HKEY_LOCAL_MACHINE", @"SOFTWARE\WOW6432Node\Microsoft\Office\Word\Addins\DvDMSDMAddInWord.WordConnect");

                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\DvDMSDMAddInWord.WordConnect");

                DmsTracer.TraceInformation("\t\t im Excel-Kontext:");
                Reg.DeleteRegistrySubKey(@"HKEY_LOCAL_MACHINE", @"SOFTWARE\WOW6432Node\Microsoft\Office\Excel\Addins\DvDMSDMAddInExcel.ExcelConnect");

                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\Excel\Addins\DvDMSDMAddInExcel.ExcelConnect");

                DmsTracer.TraceInformation("\t\t im POWERPOINT-Kontext:");
                Reg.DeleteRegistrySubKey(@"HKEY_LOCAL_MACHINE", @"SOFTWARE\WOW6432Node\Microsoft\Office\PowerPoint\Addins\DvDMSDMAddInPPT.PowerpointConnect");

                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\PowerPoint\Addins\DvDMSDMAddInPPT.PowerpointConnect");

                DmsTracer.TraceInformation("\t Unregistering der VB-Indexwert-Übergabe beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t\t Bei der DeAktivierung der Indexwertübergabe sind Probleme aufgetreten - ex.description: {ex}");
            }
        }

        //delte per CurrentUser
        private static void UnRegIndexwertuebergabeCurrentUser()
        {
            // The same three add-in paths as UnRegIndexwertuebergabe but without the explicit
            // HKEY_LOCAL_MACHINE deletions; the logon (NoParam) path uses this variant.
            try
            {
                DmsTracer.TraceInformation("\t Unregistering der VB-Indexwert-Übergabe CU begonnen:");

                DmsTracer.TraceInformation("\t\t im Word-Kontext:");
                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\DvDMSDMAddInWord.WordConnect");

                DmsTracer.TraceInformation("\t\t im Excel-Kontext:");
                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\Excel\Addins\DvDMSDMAddInExcel.ExcelConnect");

                DmsTracer.TraceInformation("\t\t im POWERPOINT-Kontext:");
                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\PowerPoint\Addins\DvDMSDMAddInPPT.PowerpointConnect");

                DmsTracer.TraceInformation("\t Unregistering der VB-Indexwert-Übergabe CU beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t\t Bei der DeAktivierung der Indexwertübergabe sind Probleme aufgetreten - ex.description: {ex}");
            }
        }

        //delte per LocalMachine (falls vorhanden und Wow6432Node getrennt behandeln)
        private static void UnRegPhx2Dms()
        {
            // Removes the Word-only Phx2Dms add-in, first from the 32-bit view path under
            // HKEY_LOCAL_MACHINE and then through the single-argument overload; Admin, Uninstall
            // and UninstallPhx2Dms use this variant.
            try
            {
                DmsTracer.TraceInformation("\t Unregistering der nachgelagerten PHX2DMS-Übernahme begonnen");

                Reg.DeleteRegistrySubKey(@"HKEY_LOCAL_MACHINE", @"SOFTWARE\WOW6432Node\Microsoft\Office\Word\Addins\DvPHX2DMSAddIn.Connect");

                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\DvPHX2DMSAddIn.Connect");

                DmsTracer.TraceInformation("\t Unregistering der nachgelagerten PHX2DMS-Übernahme beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t\t Bei der DeAktivierung der nachgelagerten PHX2DMS-Übergabe sind Probleme aufgetreten - ex.description: {ex}");
            }
        }

        //delte  per CurrentUser
        private static void UnRegPhx2DmsCurrentUser()
        {
            // Logon variant of UnRegPhx2Dms: it only uses the single-argument deletion and never
            // addresses HKEY_LOCAL_MACHINE explicitly.
            try
            {
                DmsTracer.TraceInformation("\t Unregistering der nachgelagerten PHX2DMS-Übernahme unter CU begonnen");

                Reg.DeleteRegistrySubKey(@"SOFTWARE\Microsoft\Office\Word\Addins\DvPHX2DMSAddIn.Connect");

                DmsTracer.TraceInformation("\t Unregistering der nachgelagerten PHX2DMS-Übernahme unter CU beendet");
            }
            catch (Exception ex)
            {
                DmsTracer.TraceError($"\t\t Bei der DeAktivierung der nachgelagerten PHX2DMS-Übergabe sind Probleme aufgetreten - ex.description: {ex}");
            }
        }

        #endregion
    }
}
