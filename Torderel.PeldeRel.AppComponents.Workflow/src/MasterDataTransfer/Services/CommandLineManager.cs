/*
 * Validates the process arguments of the master-data transfer tool and either turns them into a
 * DataTransferOptions object or reports whether a batch run or the help display is wanted. Every
 * public entry point sends the arguments through CreateCommandLineParameters. That method first
 * runs IsCommandLineValid and only then builds a CommandLineParameters object; an invalid or null
 * line becomes an object with just ShowHelp set. Validation accepts either the older "/BATCH
 * keyword [year]" form or the newer list of slash switches. MapClpToDto then asks the environment
 * service which transfers the installation allows and sets the matching flags and filters, and
 * since every public call parses again, validation repeats on each one.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.Services
{
    /// <summary>
    /// Service zum Überprüfen und Auswerten der Command Line.
    /// </summary>
    [Service(typeof(ICommandLineManager))]
    public class CommandLineManager: ICommandLineManager
    {
        #region Fields

        /// <summary>
        /// Hält die aktuelle WorkItem-Instanz des Services
        /// </summary>
        private readonly WorkItem workItem;

        #endregion

        #region Properties
        /// <summary>
        /// Liefert den MasterDataTransferEnvironmentService
        /// </summary>
        private IMasterDataTransferEnvironmentService MasterDataTransferEnvironmentService =>
            masterDataTransferEnvironmentService ??
            (masterDataTransferEnvironmentService = workItem.Services.Get<IMasterDataTransferEnvironmentService>(true));

        // Hält den MasterDataTransferEnvironmentService
        private IMasterDataTransferEnvironmentService masterDataTransferEnvironmentService;
        #endregion

        #region Public methods
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="workItem">Aktuelle WorkItem-Instanz</param>
        public CommandLineManager([ServiceDependency] WorkItem workItem)
        {
            // The work item is kept only to resolve IMasterDataTransferEnvironmentService. The
            // private property fetches that service from workItem.Services on first use and caches
            // it in its backing field, so construction itself performs no service lookup.
            this.workItem = workItem;
        }
        /// <summary>
        /// Erstellt die Optionen für den Datentransfer
        /// </summary>
        /// <returns>Datentransferoptionen</returns>
        public DataTransferOptions CreateDataTransferOptions()
        {
            // Reads the live process arguments, whose first element is the program path; the
            // validators start at index 1, so index 0 is never inspected.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Diagnostics, CommandLineManagerModule.CreateDataTransferOptions,
                null, Namespace.TraceCategory, this))
            {
                var commandLineArgs = Environment.GetCommandLineArgs();
                recorderScope.RecordInformation("Command line is: {0}", GetCommandLineAsString(commandLineArgs));

                // An invalid line does not throw here: CreateCommandLineParameters substitutes a
                // ShowHelp-only parameter object, and the options are then derived from that
                // object's flags.
                var commandLineParameters = CreateCommandLineParameters(commandLineArgs);
                return MapClpToDto(commandLineParameters);
            }
        }
        /// <summary>
        /// Erstellt die Optionen für den Datentransfer anhand der als Übergabeparameter
        /// übergebenen Befehlszeile.
        /// </summary>
        /// <param name="commandLineArgs">Befehlszeile</param>
        /// <returns>Datentransferoptionen</returns>
        public DataTransferOptions CreateDataTransferOptions(string[] commandLineArgs)
        {
            // Same flow as the parameterless overload but with a caller-supplied array, which must
            // use the same layout, because validation skips its first element just as it skips the
            // program path.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Diagnostics, CommandLineManagerModule.CreateDataTransferOptions,
                null, Namespace.TraceCategory, this))
            {
                recorderScope.RecordInformation("Command line is: {0}", GetCommandLineAsString(commandLineArgs));

                var commandLineParameters = CreateCommandLineParameters(commandLineArgs);
                return MapClpToDto(commandLineParameters);
            }
        }
        /// <summary>
        /// Überprüft die Befehlszeile auf Plausibilität/Validität.
        /// </summary>
        /// <returns>True, wenn die Befehlszeile plausibel/valide ist</returns>
        public bool IsCommandLineValid(string[] commandLineArgs)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Diagnostics, CommandLineManagerModule.IsCommandLineValid,
                null, Namespace.TraceCategory, this))
            {
                // Null and empty entries are dropped first, so a blank argument does not change
                // the count the validators switch on, and a null array becomes an empty one.
                // CreateCommandLineParameters still hands the unfiltered array to the
                // CommandLineParameters constructor.
                var parameters = commandLineArgs?.Where(p => !string.IsNullOrEmpty(p)).ToArray() ??
                                 new string[0];

                // The old syntax is tried first, and the new one is consulted only when it fails,
                // so a line valid under either form is accepted. Example: ["tool.exe", "/PFB"]
                // fails the old check, where a two-element line must be "?", and then passes the
                // new check if PFB transfer is selectable.
                var isValid = ValidateOldParameters(parameters);

                if (!isValid)
                {
                    // An empty array arrives here with count 0. The old check rejects it in its
                    // default branch, but the new check's default branch loops from index 1 zero
                    // times and returns true.
                    isValid = ValidateNewParameters(parameters);
                }
                recorderScope.RecordInformation("Command line '{0}' is valid: {1}", GetCommandLineAsString(commandLineArgs), isValid);
                recorderScope.SetScopeReturnValue(isValid);
                return isValid;
            }
        }
        /// <summary>
        /// Prüft, ob der Datentransfer der Stammdaten im Batch-Modus ausgeführt werden soll.
        /// </summary>
        /// <returns>True, wenn der Batch-Transfer initiiert werden soll</returns>
        public bool RunBatch()
        {
            // Delegates to the array overload with the live process arguments; that overload runs
            // the full validation again, including its environment-service queries.
            return RunBatch(Environment.GetCommandLineArgs());
        }
        /// <summary>
        /// Prüft, ob der Datentransfer der Stammdaten im Batch-Modus ausgeführt werden soll.
        /// </summary>
        /// <param name="commandLineArgs">Befehlszeile</param>
        /// <returns>True, wenn der Batch-Transfer initiiert werden soll</returns>
        public bool RunBatch(string[] commandLineArgs)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Operation, CommandLineManagerModule.RunBatch,
                null, Namespace.TraceCategory, this))
            {
                // An invalid or null line yields an object constructed with only ShowHelp set, so
                // the RunBatch returned is whatever that argument-less object reports.
                var commandLineParameters = CreateCommandLineParameters(commandLineArgs);
                recorderScope.RecordInformation("Run batch?: {0}", commandLineParameters.RunBatch);
                return commandLineParameters.RunBatch;
            }
        }
        /// <summary>
        /// Gibt die Hilfe zurück
        /// </summary>
        /// <returns>True, wenn der Hilfedialog angezeigt werden soll</returns>
        public bool ShowHelp()
        {
            return ShowHelp(Environment.GetCommandLineArgs());
        }
        /// <summary>
        /// Gibt die Hilfe zurück
        /// </summary>
        /// <param name="commandLineArgs">Befehszeile</param>
        /// <returns>True, wenn der Hilfedialog angezeigt werden soll</returns>
        public bool ShowHelp(string[] commandLineArgs)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Operation, CommandLineManagerModule.ShowHelp,
                null, Namespace.TraceCategory, this))
            {
                recorderScope.RecordInformation("Command line is: {0}", GetCommandLineAsString(commandLineArgs));

                // ShowHelp is true for every line that fails validation, because
                // CreateCommandLineParameters sets it explicitly in that case; for a valid line
                // the flag comes from the CommandLineParameters constructor.
                var commandLineParameters = CreateCommandLineParameters(commandLineArgs);
                recorderScope.RecordInformation("Show help?: {0}", commandLineParameters.ShowHelp);
                return commandLineParameters.ShowHelp;
            }
        }
        #endregion Public methods 

        #region Private methods
        /// <summary>
        /// Mapping von der Kommandozeilenrepräsentation auf die Kernrepräsentation
        /// der Stammdatentransferoptionen.
        /// </summary>
        /// <param name="commandLineParameters">
        /// Stammdatentransferoptionen in der Kommandozeilendarstellung
        /// </param>
        /// <returns>
        /// Stammdatentransferoptionen in der Kernrepräsentation
        /// </returns>
        private DataTransferOptions MapClpToDto(CommandLineParameters commandLineParameters)
        {
            using (DmsRecorder.RecordScope(Reasons.Operation, CommandLineManagerModule.MapClpToDto,
                null, Namespace.TraceCategory, this))
            {
                // The same fresh object is returned on every early exit below, so callers get
                // default flags and filters rather than null when nothing applies.
                var options = new DataTransferOptions();

                // CreateCommandLineParameters never returns null, so within this class this guard
                // is not reached; it protects against a null argument.
                if (commandLineParameters == null)
                    return options;

                // Only batch runs produce transfer selections; an interactive start gets the
                // untouched defaults.
                if (commandLineParameters.RunBatch == false)
                    return options;

                // The legacy flags are tested in a fixed order and each block returns at once, so
                // only the first one set counts: Complete, Active, Changed, Fub, Phantasy,
                // PhantasyChanged, ActiveClients, ActiveOrders, ActiveKis. In each block a kind of
                // data is switched on only when the environment service reports its transfer as
                // possible; otherwise its flag and filter keep their defaults.
                if (commandLineParameters.Complete)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        options.FilterOrders.NoFilter = true;
                    }

                    return options;
                }

                // Active differs from Complete only in the order filter: an AssetYear that parses
                // restricts the orders to that year.
                if (commandLineParameters.Active)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        // A year becomes the order filter only when AssetYear parses as an int.
                        // For example, "2019" sets FilterOrderYear to 2019, while an empty or
                        // non-numeric value falls back to NoFilter, so orders are still
                        // transferred, just without a year restriction.
                        if (!string.IsNullOrEmpty(commandLineParameters.AssetYear))
                        {
                            int jahr;
                            if (int.TryParse(commandLineParameters.AssetYear, out jahr))
                            {
                                options.FilterOrders.FilterOrderYear = jahr;
                            }
                            else
                            {
                                options.FilterOrders.NoFilter = true;
                            }
                        }
                        else
                        {
                            options.FilterOrders.NoFilter = true;
                        }
                    }

                    return options;
                }

                // Changed transfers clients unfiltered but limits orders to changes since the last
                // transfer.
                if (commandLineParameters.Changed)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        options.FilterOrders.ChangesSinceLastTransfer = true;
                    }

                    return options;
                }

                // Fub selects only the Pfb data; Pfb stays false when that transfer is not
                // possible.
                if (commandLineParameters.Fub)
                {
                    options.Pfb = MasterDataTransferEnvironmentService.IsPfbTransferPossible();
                    return options;
                }

                // Phantasy filters clients by HavingPerformanceLawyer and orders by
                // ReferencingCaseFile, while case files themselves go unfiltered.
                if (commandLineParameters.Phantasy)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.HavingPerformanceLawyer = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        options.FilterOrders.ReferencingCaseFile = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsCaseFileTransferPossible())
                    {
                        options.CaseFiles = true;
                        options.FilterCaseFiles.NoFilter = true;
                    }

                    return options;
                }

                // PhantasyChanged limits clients and orders to those referencing the selected case
                // file and limits case files to changes since the last transfer.
                if (commandLineParameters.PhantasyChanged)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.ReferencingSelectedCaseFile = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        options.FilterOrders.ReferencingSelectedCaseFile = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsCaseFileTransferPossible())
                    {
                        options.CaseFiles = true;
                        options.FilterCaseFiles.ChangesSinceLastTransfer = true;
                    }

                    return options;
                }

                if (commandLineParameters.ActiveClients)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    return options;
                }

                // ActiveOrders produces exactly the same selection as Active, year filter
                // included; ActiveKis differs from both only in never applying a year.
                if (commandLineParameters.ActiveOrders)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        if (!string.IsNullOrEmpty(commandLineParameters.AssetYear))
                        {
                            int jahr;
                            if (int.TryParse(commandLineParameters.AssetYear, out jahr))
                            {
                                options.FilterOrders.FilterOrderYear = jahr;
                            }
                            else
                            {
                                options.FilterOrders.NoFilter = true;
                            }
                        }
                        else
                        {
                            options.FilterOrders.NoFilter = true;
                        }
                    }
                    
                    return options;
                }

                if (commandLineParameters.ActiveKis)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        options.FilterOrders.NoFilter = true;
                    }

                    return options;
                }

                // From here on the flags are not exclusive: there is no early return, so several
                // new-style flags combine into one options object, and later blocks can override
                // or skip what earlier ones set. CompaniesAndStructures is simply assigned the
                // same service result again each time.
                if (commandLineParameters.ClientsNew)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }
                }

                if (commandLineParameters.PfbNew)
                {
                    options.Pfb = MasterDataTransferEnvironmentService.IsPfbTransferPossible();
                }

                if (commandLineParameters.ChangedOrdersNew)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        options.FilterOrders.ChangesSinceLastTransfer = true;
                    }
                }

                if (commandLineParameters.OrdersNew)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible())
                    {
                        options.Clients = true;
                        options.FilterClients.NoFilter = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible())
                    {
                        options.Orders = true;
                        // The whole FilterOrders object is replaced here instead of one property
                        // being set. If ChangedOrdersNew also ran, the ChangesSinceLastTransfer
                        // value it set is not carried over; only the initializer's NoFilter is set
                        // on the new object.
                        options.FilterOrders = new FilterOrders { NoFilter = true };
                    }
                }

                // ChangedCaseFilesNew and CaseFilesNew add clients and orders only when no earlier
                // block switched them on, checked through options.Clients and options.Orders. For
                // example, if ClientsNew is also set, clients keep NoFilter and the
                // ReferencingSelectedCaseFile client filter is not added.
                if (commandLineParameters.ChangedCaseFilesNew)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible() && options.Clients == false)
                    {
                        options.Clients = true;
                        options.FilterClients.ReferencingSelectedCaseFile = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible() && options.Orders == false)
                    {
                        options.Orders = true;
                        options.FilterOrders.ReferencingSelectedCaseFile = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsCaseFileTransferPossible())
                    {
                        options.CaseFiles = true;
                        options.FilterCaseFiles.ChangesSinceLastTransfer = true;
                    }
                }

                // Mirrors the Phantasy selection, but like the block above it leaves clients and
                // orders as they are when an earlier flag already enabled them.
                if (commandLineParameters.CaseFilesNew)
                {
                    options.CompaniesAndStructures =
                        MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferPossible();

                    if (MasterDataTransferEnvironmentService.IsClientTransferPossible() && options.Clients == false)
                    {
                        options.Clients = true;
                        options.FilterClients.HavingPerformanceLawyer = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsOrderTransferPossible() && options.Orders == false)
                    {
                        options.Orders = true;
                        options.FilterOrders.ReferencingCaseFile = true;
                    }

                    if (MasterDataTransferEnvironmentService.IsCaseFileTransferPossible())
                    {
                        options.CaseFiles = true;
                        // As with orders, the filter object is replaced. When ChangedCaseFilesNew
                        // also ran, the ChangesSinceLastTransfer value set above is not carried
                        // over to the new object, which has only NoFilter set by its initializer.
                        options.FilterCaseFiles = new FilterCaseFiles { NoFilter = true };
                    }
                }

                // Reached when RunBatch is set but no legacy flag is, carrying whatever the
                // new-style flags accumulated; if none of them was set either, the defaults come
                // back.
                return options;
            }
        }
        /// <summary>
        /// Überprüft die alten Befehlszeilenparameter auf Konsistenz.
        /// </summary>
        /// <returns>True, falls die Parameter gültig sind</returns>
        private bool ValidateOldParameters(string[] parameters)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Diagnostics, CommandLineManagerModule.ValidateOldParameters,
                null, Namespace.TraceCategory, this))
            {
                var count = parameters.Count();
                // The old syntax is recognised by argument count alone, after empty entries were
                // removed. A count of 1 is a bare start, 2 a help request, 3 is /BATCH plus a
                // keyword, and 4 is /BATCH plus a keyword plus a year; any other count is
                // rejected.
                switch (count)
                {
                    case 1:
                        recorderScope.SetScopeReturnValue(true);
                        return true;

                    case 2:
                        // Any second argument other than "?" fails here and is then tried against
                        // the new syntax, where a single slash switch can pass.
                        var helpParam = parameters[1].Equals("?");
                        recorderScope.SetScopeReturnValue(helpParam);
                        return helpParam;

                    case 3:
                        // /BATCH is compared ignoring case, so "/batch" is accepted as well.
                        if (!parameters[1].Equals("/BATCH", StringComparison.OrdinalIgnoreCase))
                        {
                            recorderScope.RecordInformation("Param 1 not '/BATCH'!");
                            recorderScope.SetScopeReturnValue(false);
                            return false;
                        }
                        // The anchors force the whole argument to equal one keyword, ignoring
                        // case: "gesamt" passes, while "GESAMT2" fails.
                        var rx = new Regex(
                            "^(FUB|PHANTASY_GEAENDERTE|PHANTASY|GEAENDERTE|GESAMT|ALLEAKTIVENMANDANTEN|ALLEAKTIVENAUFTRAEGE|ALLEAKTIVENKISORDKRITERIEN|ALLEAKTIVEN)$",
                            RegexOptions.IgnoreCase);
                        var valid = rx.IsMatch(parameters[2]);
                        if (!valid)
                        {
                            recorderScope.SetScopeReturnValue(false);
                            return false;
                        }

                        // A recognised keyword is then checked against what the installation lets
                        // the user select. FUB needs PFB transfer to be selectable, PHANTASY and
                        // PHANTASY_GEAENDERTE need case-file transfer, and ALLEAKTIVENMANDANTEN
                        // needs client transfer.
                        if (parameters[2].Equals("FUB", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsPfbTransferSelectable();
                        }
                        else if (parameters[2].Equals("PHANTASY_GEAENDERTE", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[2].Equals("PHANTASY", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsCaseFileTransferSelectable();
                        }
                        else if (parameters[2].Equals("GEAENDERTE", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[2].Equals("GESAMT", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[2].Equals("ALLEAKTIVEN", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[2].Equals("ALLEAKTIVENAUFTRAEGE", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[2].Equals("ALLEAKTIVENKISORDKRITERIEN", StringComparison.OrdinalIgnoreCase))
                        {
                            // For these keywords one selectable kind among companies and
                            // structures, clients and orders is enough; the line is rejected only
                            // when all three are unavailable.
                            if (!MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferSelectable() &&
                                !MasterDataTransferEnvironmentService.IsClientTransferSelectable() &&
                                !MasterDataTransferEnvironmentService.IsOrderTransferSelectable())
                            {
                                valid = false;
                                recorderScope.RecordInformation("Check '{0}': No companies and structures, clients and orders!  Result: {1}", parameters[2], false);
                            }
                        }
                        else if (parameters[2].Equals("ALLEAKTIVENMANDANTEN", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsClientTransferSelectable();
                        }

                        recorderScope.SetScopeReturnValue(valid);
                        return valid;

                    case 4:
                        // valid starts as false, so any keyword other than ALLEAKTIVENAUFTRAEGE or
                        // ALLEAKTIVEN skips the year check and falls through to rejection.
                        valid = false;
                        if (!parameters[1].Equals("/BATCH", StringComparison.OrdinalIgnoreCase))
                        {
                            recorderScope.RecordInformation("Param 1 not '/BATCH'!");
                            recorderScope.SetScopeReturnValue(false);
                            return false;
                        }
                        var yearKeywordRx = new Regex("^(ALLEAKTIVENAUFTRAEGE|ALLEAKTIVEN)$", RegexOptions.IgnoreCase);
                        if (yearKeywordRx.IsMatch(parameters[2]))
                        {
                            // The year must be exactly four ASCII digits starting with 1 or 2, so
                            // 1000 to 2999 are accepted. "2019" passes, while "19", "3001" and
                            // "02019" fail; the year is not compared with the current date.
                            var yearRx = new Regex(@"^[1-2][0-9]{3}$");
                            valid = yearRx.IsMatch(parameters[3]);
                            recorderScope.RecordInformation("Year: {0} Result: {1}", parameters[3], valid);
                        }
                        if (!valid)
                        {
                            recorderScope.SetScopeReturnValue(false);
                            return false;
                        }

                        if (parameters[2].Equals("ALLEAKTIVENAUFTRAEGE", StringComparison.OrdinalIgnoreCase) ||
                            parameters[2].Equals("ALLEAKTIVEN", StringComparison.OrdinalIgnoreCase))
                        {
                            // Same availability rule as in the three-argument form: the line is
                            // rejected only when companies and structures, clients and orders are
                            // all unselectable.
                            if (!MasterDataTransferEnvironmentService.IsCompaniesAndStructuresTransferSelectable() &&
                                !MasterDataTransferEnvironmentService.IsClientTransferSelectable() &&
                                !MasterDataTransferEnvironmentService.IsOrderTransferSelectable())
                            {
                                valid = false;
                                recorderScope.RecordInformation("Check '{0}': No companies and structures, clients and orders!  Result: {1}", parameters[2], false);
                            }
                        }

                        recorderScope.SetScopeReturnValue(valid);
                        return valid;

                    default:
                        recorderScope.RecordInformation("Invalid Parameter Count: {0}", count);
                        recorderScope.SetScopeReturnValue(false);
                        return false;
                }
            }
        }

        /// <summary>
        /// Accepts the newer syntax, in which every argument after the program path must be one of
        /// the listed slash switches, each allowed only if the installation lets that kind of data
        /// be selected. Switches may appear in any order and may repeat, so "/PFB /PFB" is
        /// accepted.
        /// </summary>
        private bool ValidateNewParameters(string[] parameters)
        {
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.Operation, CommandLineManagerModule.ValidateNewParameters,
                null, Namespace.TraceCategory, this))
            {
                // The pattern is anchored and ignores case, so "/akten" matches, while "/AKTEN2"
                // or "AKTEN" without the slash do not.
                var regNew = new Regex("^(/MANDANTEN|/PFB|/AKTEN|/AKTEN_GEAENDERT|/AUFTRAEGE|/AUFTRAEGE_GEAENDERT)$"
                    , RegexOptions.IgnoreCase);

                var count = parameters.Count();
                switch (count)
                {
                    case 1:
                        recorderScope.SetScopeReturnValue(true);
                        return true;
                    case 2:
                        // A single argument may also be "?", which passes with valid still true
                        // because none of the switch checks below matches it.
                        if (!(parameters[1].Equals("?") || regNew.IsMatch(parameters[1])))
                        {
                            recorderScope.SetScopeReturnValue(false);
                            return false;
                        }
                        var valid = true;
                        if (parameters[1].Equals("/MANDANTEN", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsClientTransferSelectable();
                        }

                        if (parameters[1].Equals("/PFB", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsPfbTransferSelectable();
                        }

                        if (parameters[1].Equals("/AKTEN", StringComparison.OrdinalIgnoreCase) ||
                            parameters[1].Equals("/AKTEN_GEAENDERT", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsCaseFileTransferSelectable();
                        }

                        if (parameters[1].Equals("/AUFTRAEGE", StringComparison.OrdinalIgnoreCase) ||
                            parameters[1].Equals("/AUFTRAEGE_GEAENDERT", StringComparison.OrdinalIgnoreCase))
                        {
                            valid = MasterDataTransferEnvironmentService.IsOrderTransferSelectable();
                        }

                        recorderScope.SetScopeReturnValue(valid);
                        return valid;

                    // Covers three or more arguments and also zero. "?" is not accepted inside a
                    // list, and the first failing switch ends the check; with zero arguments the
                    // loop never runs and the result is true.
                    default:
                        for (var i = 1; i < parameters.Count(); i++)
                        {
                            if (!regNew.IsMatch(parameters[i]))
                            {
                                recorderScope.SetScopeReturnValue(false);
                                return false;
                            }
                            // Each switch is tested against its own selectable check, so one
                            // switch for an unavailable kind of data rejects the whole line even
                            // when the others would pass.
                            if (parameters[i].Equals("/MANDANTEN", StringComparison.OrdinalIgnoreCase) &&
                                !MasterDataTransferEnvironmentService.IsClientTransferSelectable())
                            {
                                recorderScope.SetScopeReturnValue(false);
                                return false;
                            }

                            if (parameters[i].Equals("/PFB", StringComparison.OrdinalIgnoreCase) &&
                                !MasterDataTransferEnvironmentService.IsPfbTransferSelectable())
                            {
                                recorderScope.SetScopeReturnValue(false);
                                return false;
                            }

                            if ((parameters[i].Equals("/AKTEN", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[i].Equals("/AKTEN_GEAENDERT",
                                     StringComparison.OrdinalIgnoreCase)) &&
                                !MasterDataTransferEnvironmentService.IsCaseFileTransferSelectable())
                            {
                                recorderScope.SetScopeReturnValue(false);
                                return false;
                            }

                            if ((parameters[i].Equals("/AUFTRAEGE", StringComparison.OrdinalIgnoreCase) ||
                                 parameters[i].Equals("/AUFTRAEGE_GEAENDERT",
                                     StringComparison.OrdinalIgnoreCase)) &&
                                !MasterDataTransferEnvironmentService.IsOrderTransferSelectable())
                            {
                                recorderScope.SetScopeReturnValue(false);
                                return false;
                            }
                        }
                        recorderScope.SetScopeReturnValue(true);
                        return true;
                }
            }
        }

        /// <summary>
        /// Erstellt die die Parameterstruktur für die Befehlszeile.
        /// </summary>
        /// <param name="commandLineArgs">Befehlszeile</param>
        /// <returns>Eine Parameterstruktur für die Befehlszeile</returns>
        private CommandLineParameters CreateCommandLineParameters(string[] commandLineArgs)
        {
            using (DmsRecorder.RecordScope(Reasons.Operation, CommandLineManagerModule.CreateCommandLineParameters,
                null, Namespace.TraceCategory, this))
            {
                CommandLineParameters commandLineParameters;
                // Validation, with its environment-service queries, runs on every call; a null
                // array skips it and goes straight to the help case.
                if (commandLineArgs != null && IsCommandLineValid(commandLineArgs))
                {
                    // Only a line that passed validation reaches this constructor, and it receives
                    // the original array, including any empty entries the validators had filtered
                    // out.
                    commandLineParameters = new CommandLineParameters(commandLineArgs);
                }
                else
                {
                    // Invalid and null lines never throw; they produce an object whose only
                    // explicitly set flag is ShowHelp.
                    commandLineParameters = new CommandLineParameters {ShowHelp = true};
                }
                return commandLineParameters;
            }
        }
        /// <summary>
        /// Erstellt einen String der Befehlszeilenargumente
        /// </summary>
        /// <param name="commandLineArgs">Befehlszeilenargumente</param>
        /// <returns>Befehlszeilenargumente</returns>
        private string GetCommandLineAsString(string[] commandLineArgs)
        {
            // Null gives an empty string, so the logging calls can pass a null array through
            // without failing.
            if (commandLineArgs == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            foreach (var commandlineArg in commandLineArgs)
            {
                // Every argument, the last one included, is followed by one space, so {"tool.exe",
                // "/PFB"} becomes "tool.exe /PFB ". Arguments that contain spaces are not quoted
                // in the result.
                sb.Append(commandlineArg).Append(" ");
            }
            return sb.ToString();
        }
        #endregion
    }
}
