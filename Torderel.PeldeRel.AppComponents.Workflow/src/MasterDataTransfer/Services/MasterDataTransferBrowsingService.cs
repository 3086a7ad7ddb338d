/*
 * Opens the host's selection dialogs for clients, orders and case files and turns the user's
 * choice into a list. Clients and case files come back as parsed GUIDs, and orders come back as
 * formatted order numbers. Each browse method triggers the diagnostics work item and opens its
 * dialog inside a recorder scope. Both dialog services are looked up lazily and cached, each after
 * loading its plug-in if needed. A null-reference or argument-null failure is recorded, shown and
 * reported by a shared handler, and the method then returns what it collected, usually an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Torderel.Auftrag.Browsings;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Diagnostics;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.Exceptions;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.Services
{
    /// <summary>
    /// Service component that browses for masterdata.
    /// </summary>
    [Service(typeof(IMasterDataTransferBrowsingService))]
    public class MasterDataTransferBrowsingService : IMasterDataTransferBrowsingService
    {
        /// <summary>
        /// Used both to look up every service below in its Services collection and as the context
        /// passed to the dialogs and to the message manager.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Caches for the services below; each stays null until its property is first read, so the
        /// constructor does no lookup at all.
        /// </summary>
        private IWindowPresentationService _windowPresentationService;
        private IAuftragsManagementBrowsingService _auftragsManagementBrowsingService;
        private IPlugInManager _plugInManager;
        private IWorkItemManager _workItemManager;
        private IMessageManager _messageManager;


        /// <summary>
        /// Initializes a new instance of the <see cref="MasterDataTransferBrowsingService"/> class.
        /// </summary>
        /// <param name="workItem">
        /// The context.
        /// </param>
        public MasterDataTransferBrowsingService(
            [ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }


        #region Services that are used

        /// <summary>
        /// Gets the PlugInManager service.
        /// </summary>
        /// <value>
        /// The PlugInManager.
        /// </value>
        private IPlugInManager PlugInManager
        {
            get
            {
                // Fetched on first access and cached, so later reads return the same instance
                // without another lookup.
                return _plugInManager ?? (_plugInManager = workItem.Services.Get<IPlugInManager>(true));
            }
        }

        /// <summary>
        /// Gets the WorkItemManager service.
        /// </summary>
        /// <value>
        /// The WorkItemManager.
        /// </value>
        private IWorkItemManager WorkItemManager
        {
            get
            {
                return _workItemManager ?? (_workItemManager = workItem.Services.Get<IWorkItemManager>(true));
            }
        }

        /// <summary>
        /// Gets the MessageManager service.
        /// </summary>
        /// <value>
        /// The MessageManager.
        /// </value>
        private IMessageManager MessageManager
        {
            get
            {
                return _messageManager ?? (_messageManager = workItem.Services.Get<IMessageManager>(true));
            }
        }


        /// <summary>
        /// Gets the WindowPresentationService.
        /// </summary>
        /// <value>
        /// The service is available via the dependency injection.
        /// </value>
        private IWindowPresentationService WindowPresentationService
        {
            get
            {
                if (_windowPresentationService == null)
                {
                    // The plug-in is loaded and activated before the lookup, so the service is
                    // resolved only after its plug-in is active; because the result is cached,
                    // this happens at most once per instance.
                    LoadSddUiClientPlugIn();

                    _windowPresentationService = workItem.Services.Get<IWindowPresentationService>(true);
                }

                return _windowPresentationService;
            }
        }

        /// <summary>
        /// Gets the AuftragsmanagementBrowsingService.
        /// </summary>
        private IAuftragsManagementBrowsingService AuftragsManagementBrowsingService
        {
            get
            {
                if (_auftragsManagementBrowsingService == null)
                {
                    // Same order as for the window presentation service: the orders plug-in is
                    // loaded and activated first, then the service is resolved and cached.
                    LoadOrdersPlugIn();

                    _auftragsManagementBrowsingService = workItem.Services.Get<IAuftragsManagementBrowsingService>(true);
                }

                return _auftragsManagementBrowsingService;
            }
        }

        #endregion Services that are used


        #region IMasterDataTransferBrowsingService Members

        /// <summary>
        /// Browses for clients with the client browsing
        /// </summary>
        /// <returns>List with client guids.</returns>
        public IEnumerable<Guid> BrowseClient()
        {
            // Any failure inside StartDiagnostics is recorded and swallowed there, so it never
            // stops the dialog that follows.
            StartDiagnostics();
            // Created up front so every path returns a list that may be empty but is never null,
            // including a caught dialog failure and an unconfirmed dialog.
            IList<Guid> guids = new List<Guid>();
            using (DmsRecorder.RecordScope(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseClient, null, Namespace.TraceCategory, this))
            {
                // Multiselect lets several clients be chosen; the chosen ids are read back from
                // browsingInfo.Ids once the dialog returns.
                BrowsingInfo browsingInfo = new BrowsingInfo
                {
                    BrowsingType = "BrowsingType://Torderel.Sdd.Ui.Browsing/Clients",
                    Multiselect = true
                };
                // Custom parameters reach the client dialog by key: ShowNewClientLink is set to
                // true and FilterIstEOMandant to the string "1".
                browsingInfo.CustomParameters.Add(
                    "Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.MdtBrowsing.ShowNewClientLink",
                    true);

                browsingInfo.CustomParameters.Add(
                    "Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.MdtBrowsing.FilterIstEOMandant",
                    "1");

                try
                {
                    // Ids are read only when ShowBrowsing returns true; otherwise the list stays
                    // empty.
                    var browsingResult = WindowPresentationService.ShowBrowsing(browsingInfo, workItem);
                    if (browsingResult)
                    {
                        GetGuids(browsingInfo, guids);
                    }
                }
                catch (NullReferenceException exception)
                {
                    // Only null-reference and argument-null exceptions are handled; any other
                    // exception leaves the method after the recorder scope is disposed. A handled
                    // failure is recorded, then shown and reported by
                    // HandleTechnicalErrorWhileShowBrowsing, and the method goes on to return the
                    // list collected so far.
                    DmsRecorder.RecordError(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseClient, Namespace.TraceCategory, exception);

                    HandleTechnicalErrorWhileShowBrowsing(MasterDataTransferBrowsingServiceModule.BrowseClient, exception, "MasterDataTransferBrowsingService::BrowseClient - Technical Error");
                }
                catch (ArgumentNullException exception)
                {
                    DmsRecorder.RecordError(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseClient, Namespace.TraceCategory, exception);

                    HandleTechnicalErrorWhileShowBrowsing(MasterDataTransferBrowsingServiceModule.BrowseClient, exception, "MasterDataTransferBrowsingService::BrowseClient - Technical Error");
                }
            }
            return guids;
        }
        /// <summary>
        /// Browses for order with the order browsing for a certain clientnumber
        /// </summary>
        /// <param name="clientNumber">a clientnumber</param>
        /// <returns>List with order numbers.</returns>
        public IEnumerable<string> BrowseOrderForClientNumber(string clientNumber)
        {
            using (DmsRecorder.RecordScope(
                Reasons.BeginScopeForThroughputAndPerformance,
                MasterDataTransferBrowsingServiceModule.BrowseOrderForClientNumber,
                null,
                Namespace.TraceCategory,
                this))
            {
                StartDiagnostics();
                IList<string> orderNumbers = new List<string>();

                // Both dictionaries go to ShowAuftragsBrowsing by key: browsingConfiguration
                // carries the client and hide options, and additionalFilter carries the tab and
                // preselection entries.
                var browsingConfiguration =new Dictionary<string,object>();

                var additionalFilter = new Dictionary<string,object>();

                // With a client number, both "Zentr. Mandant" and "S#Mandant" receive it. With
                // null or empty, only "Zentr. Mandant" is added, as an empty string, and
                // "S#Mandant" is left out. Example: "100" adds two entries and "" adds one.
                if (!string.IsNullOrEmpty(clientNumber))
                {
                    browsingConfiguration.Add("Zentr. Mandant", clientNumber);

                    browsingConfiguration.Add("S#Mandant", clientNumber);
                }
                else
                {
                    browsingConfiguration.Add("Zentr. Mandant", string.Empty);
                }

                browsingConfiguration.Add("Mandantengruppe", string.Empty);

                // Both hide options are passed as the string "True", not as a boolean.
                browsingConfiguration.Add("S#ErledigteAuftraegeAusblenden", "True");
                browsingConfiguration.Add("S#FakturierteAuftraegeAusblenden", "True");

                additionalFilter.Add("AktiveTabe", "Schnellauswahl");
                additionalFilter.Add(
                    "SelektionBeiVorbelegung",
                    "ErsterSatz");

                // Stays null when the dialog call throws, so the result handling below is skipped
                // and an empty list is returned.
                DataSet resultdataSet = null;

                try
                {
                    resultdataSet = AuftragsManagementBrowsingService.ShowAuftragsBrowsing(
                        null,
                        "Extended",
                        false,
                        1,
                        browsingConfiguration,
                        additionalFilter);
                }
                catch (NullReferenceException exception)
                {
                    DmsRecorder.RecordError(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseOrderForClientNumber, Namespace.TraceCategory, exception);

                    HandleTechnicalErrorWhileShowBrowsing(MasterDataTransferBrowsingServiceModule.BrowseOrderForClientNumber, exception, "MasterDataTransferBrowsingService::BrowseOrderForClientNumber - Technical Error");
                }
                catch (ArgumentNullException exception)
                {
                    DmsRecorder.RecordError(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseOrderForClientNumber, Namespace.TraceCategory, exception);

                    HandleTechnicalErrorWhileShowBrowsing(MasterDataTransferBrowsingServiceModule.BrowseOrderForClientNumber, exception, "MasterDataTransferBrowsingService::BrowseOrderForClientNumber - Technical Error");
                }

                // Rows are read only when a DataSet with at least one table came back; the return
                // table is then picked by its name.
                if (resultdataSet != null && resultdataSet.Tables != null && resultdataSet.Tables.Count > 0)
                {
                    DataTable resultTable = resultdataSet.Tables["Torderel_EO_Browsings_Return"];
                    if (resultTable.Rows != null && resultTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in resultTable.Rows)
                        {
                            // Both values start at 0 and stay 0 when the column is absent or the
                            // cell is DBNull.
                            int orderNumber = 0;
                            short orderYear = 0;
                            if (resultTable.Columns.Contains("auftragsnummer")
                                && !row.IsNull("auftragsnummer"))
                            {
                                // These unboxing casts need the cells to hold exactly an Int32 for
                                // the number and an Int16 for the year; a boxed value of another
                                // numeric type throws InvalidCastException, which the try above,
                                // wrapping only the dialog call, does not cover.
                                orderNumber = (int)row["auftragsnummer"];
                            }

                            if (resultTable.Columns.Contains("anlagejahr")
                                && !row.IsNull("anlagejahr"))
                            {
                                orderYear = (short)row["anlagejahr"];
                            }

                            // A row counts only when its order number is positive; a missing year
                            // still yields an entry with year 0. Example: number 15 with a null
                            // year is formatted from "0" and "15", while a row with a null number
                            // is only logged as a warning and skipped.
                            if (orderNumber > 0)
                            {
                                // Both parts are turned into text with the invariant culture, so
                                // the formatted order number does not depend on the user's locale.
                                string orderNumberStr = DmsDataFormater.FormatOrderYearAndNumber(
                                    orderYear.ToString(CultureInfo.InvariantCulture),
                                    orderNumber.ToString(CultureInfo.InvariantCulture));

                                orderNumbers.Add(orderNumberStr);
                            }
                            else
                            {
                                DmsRecorder.RecordWarning(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseOrderForClientNumber, Namespace.TraceCategory, "No valid orderNumber: ", orderNumber);
                            }
                        }
                    }

                    // Clean up
                    resultdataSet.Dispose();
                }

                // The strings were copied into orderNumbers before the DataSet was disposed, so
                // the returned list does not depend on it.
                return orderNumbers;
            }
        }

        /// <summary>
        /// Browses for casefiles with the casefile browsing
        /// </summary>
        /// <returns>List with link guids.</returns>
        public IEnumerable<Guid> BrowseCaseFile()
        {
            using (DmsRecorder.RecordScope(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseCaseFile, null, Namespace.TraceCategory, this))
            {
                StartDiagnostics();
                IList<Guid> guids = new List<Guid>();
                // Same flow as BrowseClient but for case files and without custom parameters; the
                // selected ids are parsed into GUIDs by GetGuids in the same way.
                BrowsingInfo browsingInfo = new BrowsingInfo
                {
                    BrowsingType = "BrowsingType://Torderel.Anwalt.Services.Browsing/Akten",
                    Multiselect = true
                };

                try
                {
                    var browsingResult = WindowPresentationService.ShowBrowsing(browsingInfo, workItem);
                    if (browsingResult)
                    {
                        GetGuids(browsingInfo, guids);
                    }
                }
                catch (NullReferenceException exception)
                {
                    DmsRecorder.RecordError(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseCaseFile, Namespace.TraceCategory, exception);

                    HandleTechnicalErrorWhileShowBrowsing(MasterDataTransferBrowsingServiceModule.BrowseCaseFile, exception, "MasterDataTransferBrowsingService::BrowseCaseFile - Technical Error");
                }
                catch (ArgumentNullException exception)
                {
                    DmsRecorder.RecordError(Reasons.BeginScopeForThroughputAndPerformance, MasterDataTransferBrowsingServiceModule.BrowseCaseFile, Namespace.TraceCategory, exception);

                    HandleTechnicalErrorWhileShowBrowsing(MasterDataTransferBrowsingServiceModule.BrowseCaseFile, exception, "MasterDataTransferBrowsingService::BrowseCaseFile - Technical Error");
                }
                // Empty when the dialog was not confirmed, failed with a handled exception, or
                // returned no parsable ids.
                return guids;
            }
        }

        #endregion IMasterDataTransferBrowsingService Members

        /// <summary>
        /// Gets the browsing guids result list.
        /// </summary>
        /// <param name="info">
        /// The bowsing info.
        /// </param>
        /// <param name="guids">
        /// The result guids.
        /// </param>
        private static void GetGuids(BrowsingInfo info, IList<Guid> guids)
        {
            // The output list is only appended to, never cleared, so parsed ids add to whatever
            // the caller already put in it.
            Guard.ArgumentNotNull(guids, "guids");

            // A null or empty Ids array leaves the list unchanged.
            if (info.Ids == null || info.Ids.Length <= 0)
            {
                return;
            }

            foreach (var id in info.Ids)
            {
                // Each id is converted with ToString, so both Guid objects and GUID strings are
                // accepted; null, blank or unparsable ids are skipped silently. Example: ids {
                // "00000000-0000-0000-0000-000000000001", null, "abc" } add exactly one GUID.
                if (id == null)
                {
                    continue;
                }

                var idAsString = id.ToString();
                Guid guid;

                if (string.IsNullOrWhiteSpace(idAsString) || !Guid.TryParse(idAsString, out guid))
                {
                    continue;
                }

                guids.Add(guid);
            }
        }

        /// <summary>
        /// Loads the sdd ui client plug in.
        /// </summary>
        private void LoadSddUiClientPlugIn()
        {
            // The plug-in is loaded by name only when it is not yet in the PlugIns list, and
            // ActivatePlugIns runs right after loading; when it is already present, nothing is
            // called.
            if (!PlugInManager.PlugIns.Contains("Torderel.Sdd.UI.ClientPlugIn"))
            {
                PlugInManager.LoadPlugIn("Torderel.Sdd.UI.ClientPlugIn");
                PlugInManager.ActivatePlugIns();
            }
        }

        /// <summary>
        /// Loads the orders plug in.
        /// </summary>
        private void LoadOrdersPlugIn()
        {
            // Same check-load-activate sequence as for the client plug-in, keyed by the order
            // browsing plug-in name.
            if (!PlugInManager.PlugIns.Contains("Torderel.Auftrag.Browsings"))
            {
                PlugInManager.LoadPlugIn("Torderel.Auftrag.Browsings");
                PlugInManager.ActivatePlugIns();
            }
        }

        /// <summary>
        /// Gets the diagnostics plugin and starts the diagnostics.
        /// </summary>
        private void StartDiagnostics()
        {
            using (DmsRecorder.RecordScope(Reasons.MinimalConfigurationWithoutErrors, MasterDataTransferBrowsingServiceModule.StartDiagnostics, null, Namespace.TraceCategory, this))
            {
                try
                {
                    // A missing diagnostics work item gives null and Run is skipped. Any exception
                    // is recorded and swallowed, so a diagnostics failure never blocks the
                    // browsing that follows.
                    var diagnosticsWorkItem = WorkItemManager.GetWorkItem<IDiagnosticsWorkItem>(workItem);
                    diagnosticsWorkItem?.Run(null);
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(Reasons.MinimalConfigurationWithErrors, MasterDataTransferBrowsingServiceModule.StartDiagnostics, Namespace.TraceCategory, exception);
                }
            }
        }

        /// <summary>
        /// Called when [technical error while show browsing].
        /// </summary>
        /// <param name="opCode">The op code.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="exceptionMessage">The exception message.</param>
        private void HandleTechnicalErrorWhileShowBrowsing(OPCode opCode, Exception exception, string exceptionMessage)
        {
            try
            {
                // Stays true unless the message manager actually showed DMS90011. A missing
                // message object, or a failure while showing it, falls back to the plain message
                // box below.
                bool showMessageBox = true;
                try
                {
                    var messageObj = MessageManager.GetMessageObject("DMS90011");
                    if (messageObj != null)
                    {
                        messageObj.SetTextParams(GetCurrentProcessForMessage());
                        MessageManager.Show(workItem as UIWorkItem, messageObj);
                        showMessageBox = false;
                    }
                }
                catch (Exception messageException)
                {
                    // System exceptions, as classified by DmsExceptionHelper, are rethrown here
                    // and end up in the outer catch; other failures only trigger the fallback box.
                    if (DmsExceptionHelper.IsSystemException(messageException))
                    {
                        throw;
                    }
                }

                if (showMessageBox)
                {
                    string currentProcess = GetCurrentProcessForMessage();

                    // The fallback text repeats the DMS90011 code and puts the host name from
                    // GetCurrentProcessForMessage in place of {0}.
                    MessageBox.Show(
                        string.Format(
                            "#DMS90011" + Environment.NewLine + Environment.NewLine
                            + "Bei der gewählten Aktion ist ein Fehler aufgetreten. " + Environment.NewLine + Environment.NewLine
                            + "Wiederholen Sie die Aktion." + Environment.NewLine
                            + "Falls das Problem weiterhin besteht, starten Sie {0} neu.",
                            currentProcess),
                        "PELDEREL classic Stammdatenübernahme",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The original exception is wrapped as the inner exception of a
                // DmsAppComponentsWorkflowException with the method-specific message. It is traced
                // and sent whichever message path was taken, with GUI allowed on send errors and
                // information not to be sent excluded.
                var appComponentsWorkflowException = new DmsAppComponentsWorkflowException(exceptionMessage, exception);
                Tracer.ForceDefaultExceptionTraceAndSend(new ExceptionTraceAndSendInformation
                {
                    Exception = appComponentsWorkflowException,
                    AllowGuiOnSendError = true,
                    IncludeInformationNotToBeSent = false,
                    IncludeExpensiveInformation = true
                });
            }
            catch (Exception thrownException)
            {
                // Any failure while showing or reporting is recorded under the caller's op code.
                // Only when DmsExceptionHelper classes the caught exception as a system
                // exception is the exception caught here rethrown; otherwise the handler returns
                // normally.
                DmsRecorder.RecordError(Reasons.MinimalConfigurationWithErrors, opCode, Namespace.TraceCategory, "HandleTechnicalErrorWhileShowBrowsing - Exception!");
                DmsRecorder.RecordError(Reasons.MinimalConfigurationWithErrors, opCode, Namespace.TraceCategory, thrownException);

                if (DmsExceptionHelper.IsSystemException(thrownException))
                {
                    throw;
                }
            }
        }

        /// <summary>Gets the process name to show in messages.</summary>
        /// <returns>Display name of the current process.</returns>
        private static string GetCurrentProcessForMessage()
        {
            // Two known host process names, compared case-insensitively, map to display names; any
            // other process name is returned unchanged. Example: "ARBEITSPLATZ" gives "TORDEREL
            // Arbeitsplatz".
            string currentProcess = Process.GetCurrentProcess().ProcessName;
            if (currentProcess.Equals("Arbeitsplatz", StringComparison.OrdinalIgnoreCase))
            {
                return "TORDEREL Arbeitsplatz";
            }

            if (currentProcess.Equals("archie32", StringComparison.OrdinalIgnoreCase))
            {
                return "PELDEREL classic";
            }

            return currentProcess;
        }
    }
}
