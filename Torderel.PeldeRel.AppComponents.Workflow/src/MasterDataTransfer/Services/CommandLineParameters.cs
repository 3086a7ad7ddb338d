/*
 * Turns the raw start-up arguments into flags that choose which master data a transfer run covers,
 * in which mode and for which year. The constructor works on a copy of the arguments with empty
 * entries removed. It uses the second entry to choose one of three paths: help, the "/BATCH"
 * keyword mode or the slash-switch mode. In keyword mode the other entries may come in any order
 * and can be combined; in switch mode each switch sets its own flag and also RunBatch. Every
 * outcome is written to the recorder scope, and an instance built without arguments keeps all
 * flags false and AssetYear null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.Services
{
    /// <summary>
    /// Ein Kommandozeilenparameter.
    /// </summary>
    internal sealed class CommandLineParameters
    {
        #region Properties

        /// <summary>
        /// Wahr, wenn der Datentransfer im Batch gestartet soll.
        /// </summary>
        public bool RunBatch { get; set; }

        /// <summary>
        /// Wahr, wenn die Hilfe angezeigt werden soll.
        /// </summary>
        public bool ShowHelp { get; set; }

        /// <summary>
        /// Wahr, wenn der komplette Datenbestand einbezogen werden soll (inaktiv und aktiv).
        /// </summary>
        /// <remarks>
        /// Überlagert vorhandene KisOrd-Kriterien
        /// </remarks>
        public bool Complete { get; set; }

        /// <summary>
        /// Wahr, wenn die inaktiven Datensätze herausgefiltert werden sollen.
        /// </summary>
        /// <remarks>
        /// Überlagert vorhandene KisOrd-Kriterien
        /// </remarks>
        public bool Active { get; set; }

        /// <summary>
        /// Vorhalten des mitgegebenen Veranlagungsjahres
        /// </summary>
        public string AssetYear { get; set; }

        /// <summary>
        /// Wahr, wenn nur geänderte Daten im Delta-Modus übertragen werden sollen.
        /// </summary>
        public bool Changed { get; set; }

        /// <summary>
        /// Wahr, wenn der Datentransfer auf Basis act.dbo.FUB_Auftraege erfolgen soll.
        /// </summary>
        public bool Fub { get; set; }

        /// <summary>
        /// Wahr, wenn der Datentransfer auf Basis PHANTASY.dbo.FUB_AUFTRAEGE erfolgen soll.
        /// </summary>
        public bool Phantasy { get; set; }

        /// <summary>
        /// Wahr, wenn alle geänderten Datensätze vom das Feld "AendDat" in der Tabelle FUB_Auftraege übertragen werden sollen.
        /// </summary>        
        public bool PhantasyChanged { get; set; }
        
        /// <summary>
        /// Wahr, wenn nur die Mandanten mit dem Flag XXXXX[0] = A ('A' an der 6. Stelle) übertragen/aktualisiert werden sollen
        /// </summary>
        public bool ActiveClients { get; set; }

        /// <summary>
        /// Wahr, wenn nur die Aufträge mit dem Flag XXXX[6] = A ('A' an der 11. Stelle) übertragen/aktualisiert werden sollen
        /// </summary>
        public bool ActiveOrders { get; set; }

        /// <summary>
        /// Wahr, wenn nur die inaktiven KIS Kriterien des Types 'O' (Auftrag) übertragen/aktualisiert werden sollen
        /// </summary>
        public bool ActiveKis { get; set; }

        /// <summary>
        /// Wahr, wenn Mandanten übertragen werden sollen.
        /// </summary>
        public bool ClientsNew { get; set; }

        /// <summary>
        /// Wahr, wenn PFB übertragen werden sollen.
        /// </summary>
        public bool PfbNew { get; set; }

        /// <summary>
        /// Wahr, wenn Aufträge übertragen werden sollen.
        /// </summary>
        public bool OrdersNew { get; set; }

        /// <summary>
        /// Wahr, wenn geänderte Aufträge übertragen werden sollen.
        /// </summary>        
        public bool ChangedOrdersNew { get; set; }

        /// <summary>
        /// Wahr, wenn Akten übertragen werden sollen.
        /// </summary>
        public bool CaseFilesNew { get; set; }

        /// <summary>
        /// Wahr, wenn geänderte Akten übertragen werden sollen.
        /// </summary>        
        public bool ChangedCaseFilesNew { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineParameters"/> class.
        /// </summary>
        internal CommandLineParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineParameters"/> class from the command line arguments.
        /// </summary>
        /// <param name="commandLineArgs">
        /// The Command Line Args.
        /// </param>
        internal CommandLineParameters(string[] commandLineArgs)
        {
            // Opens a recorder scope for the constructor; every early return below leaves through
            // the using block, so the scope is closed on each path.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.All,
                OpCodes.CommandLineParametersModule.Constructor,
                null,
                Namespace.TraceCategory,
                this))
            {
                // A null or empty array leaves every property at its default: all flags false and
                // AssetYear null.
                if (commandLineArgs == null || commandLineArgs.Length == 0)
                {
                    scope.RecordInformation("No command line!");
                    return;
                }

                // Null or empty entries are dropped first, so the indexes below refer to the
                // filtered list; {"app.exe", "", "/BATCH"} becomes {"app.exe", "/BATCH"}, and
                // "/BATCH" is then found at index 1.
                string[] commands = (from p in commandLineArgs
                where !string.IsNullOrEmpty(p)
                select p).ToArray();
                // A single remaining entry counts as no parameters, because only the entry at
                // index 1 decides which path is taken.
                if (!commands.Any() || commands.Count() == 1)
                {
                    scope.RecordInformation("No command line parameters were passed.");
                    return;
                }

                // The help request matches only an exact "?" at index 1 and returns at once, so
                // nothing else in the arguments is evaluated.
                if (commands[1].Equals("?"))
                {
                    this.ShowHelp = true;
                    scope.RecordInformation("Command line parameter '{0}' is set to show the command line help.", new object[] { commands[1] });
                    return;
                }

                // Only index 1 is compared with "/BATCH", ignoring case: "/batch" selects this
                // branch, while "/BATCH" at a later position falls through to the switch branch.
                if (commands[1].Equals("/BATCH", StringComparison.OrdinalIgnoreCase))
                {
                    // Set flag to execute the Master Data Transfer in batch mode 

                    scope.RecordInformation("Command line parameters are set: {0} {1}", new object[] { commands[1], commands.Length > 2 ? commands[2] : string.Empty });

                    // Each keyword is searched across the whole list by exact, case-insensitive
                    // match, so the keywords may come in any order. Only the entry directly after
                    // "/BATCH" appears in the log message above. Because matching is exact, the
                    // keywords stay apart: "PHANTASY_GEAENDERTE" sets PhantasyChanged but not
                    // Phantasy, and "ALLEAKTIVENMANDANTEN" does not set Active.
                    this.RunBatch = true;
                    this.Fub = commands.Any(p => p.Equals("FUB", StringComparison.OrdinalIgnoreCase));
                    this.PhantasyChanged = commands.Any(p => p.Equals("PHANTASY_GEAENDERTE", StringComparison.OrdinalIgnoreCase));
                    this.Phantasy = commands.Any(p => p.Equals("PHANTASY", StringComparison.OrdinalIgnoreCase));
                    this.Changed = commands.Any(p => p.Equals("GEAENDERTE", StringComparison.OrdinalIgnoreCase));
                    this.Complete = commands.Any(p => p.Equals("GESAMT", StringComparison.OrdinalIgnoreCase));
                    this.ActiveClients = commands.Any(p => p.Equals("ALLEAKTIVENMANDANTEN", StringComparison.OrdinalIgnoreCase));
                    this.ActiveOrders = commands.Any(p => p.Equals("ALLEAKTIVENAUFTRAEGE", StringComparison.OrdinalIgnoreCase));
                    this.ActiveKis = commands.Any(p => p.Equals("ALLEAKTIVENKISORDKRITERIEN", StringComparison.OrdinalIgnoreCase));
                    this.Active = commands.Any(p => p.Equals("ALLEAKTIVEN", StringComparison.OrdinalIgnoreCase));

                    // Accepts exactly four digits that start with 1 or 2: "2012" and "1999" match,
                    // while "3012", "212" and "20120" do not.
                    Regex regexAssetYear = new Regex("^[1-2][0-9]{3}$");
                    // The first matching entry wins: with {"app.exe", "/BATCH", "2011", "2012"}
                    // AssetYear becomes "2011". Without a match, AssetYear stays null.
                    string assetYear = commands.FirstOrDefault(p => regexAssetYear.IsMatch(p));
                    if (!string.IsNullOrEmpty(assetYear))
                    {
                        this.AssetYear = assetYear;
                    }
                }
                else
                {
                    // Without "/BATCH" at index 1, each slash switch is checked on its own across
                    // all entries, so "/MANDANTEN /AKTEN" sets both ClientsNew and CaseFilesNew.
                    // Any recognised switch also sets RunBatch; if no switch is present, RunBatch
                    // stays false.
                    if (commands.Any(p => p.Equals("/MANDANTEN", StringComparison.OrdinalIgnoreCase)))
                    {
                        scope.RecordInformation("Command line parameter '/MANDANTEN' is set");
                        this.ClientsNew = true;
                        this.RunBatch = true;
                    }

                    if (commands.Any(p => p.Equals("/PFB", StringComparison.OrdinalIgnoreCase)))
                    {
                        scope.RecordInformation("Command line parameter '/PFB' is set");
                        this.PfbNew = true;
                        this.RunBatch = true;
                    }

                    if (commands.Any(p => p.Equals("/AUFTRAEGE", StringComparison.OrdinalIgnoreCase)))
                    {
                        scope.RecordInformation("Command line parameter '/AUFTRAEGE' is set");
                        this.OrdersNew = true;
                        this.RunBatch = true;
                    }

                    // Exact matching means "/AUFTRAEGE_GEAENDERT" sets only ChangedOrdersNew and
                    // not OrdersNew; the same holds for "/AKTEN_GEAENDERT" below.
                    if (commands.Any(p => p.Equals("/AUFTRAEGE_GEAENDERT", StringComparison.OrdinalIgnoreCase)))
                    {
                        scope.RecordInformation("Command line parameter '/AUFTRAEGE_GEAENDERT' is set");
                        this.ChangedOrdersNew = true;
                        this.RunBatch = true;
                    }

                    if (commands.Any(p => p.Equals("/AKTEN", StringComparison.OrdinalIgnoreCase)))
                    {
                        scope.RecordInformation("Command line parameter '/AKTEN' is set");
                        this.CaseFilesNew = true;
                        this.RunBatch = true;
                    }

                    if (commands.Any(p => p.Equals("/AKTEN_GEAENDERT", StringComparison.OrdinalIgnoreCase)))
                    {
                        scope.RecordInformation("Command line parameter '/AKTEN_GEAENDERT' is set");
                        this.ChangedCaseFilesNew = true;
                        this.RunBatch = true;
                    }
                }
            }
        }
    }
}
