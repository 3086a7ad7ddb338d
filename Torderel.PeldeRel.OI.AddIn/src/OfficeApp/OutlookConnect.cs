/*
 * Connects the add-in to Outlook as a COM add-in. Outlook creates the class and calls OnConnection
 * with its application object. It then asks GetCustomUI for ribbon XML for each window type and
 * drives the ribbon through the public callbacks. OnConnection resolves an application adapter by
 * the host's Name, and every ribbon action forwards to that adapter, so the actions only work
 * after a successful connection. The send mode is read lazily from the startup settings, cached,
 * pushed to the adapter and flipped by the toggle button, whose label, enabled and pressed state
 * all derive from it; the ribbon handed over in CallBackOnLoad is kept so the toggle can be
 * invalidated after a change.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using global::Extensibility;
using Microsoft.Office.Core;
using AppResources = Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties.Resources;
using OpCodes = Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using stdole;
using Bitmap = System.Drawing.Bitmap;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    /// <summary>
    /// Class OutlookConnect
    /// </summary>
    [ComVisible(true)]
    [Guid("AEFE8DF8-42F8-450C-9785-7EE6DF7BB643")]
    [ProgId("Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect")]
    public sealed class OutlookConnect : ConnectBase, IDTExtensibility2, IRibbonExtensibility
    {
        #region member fields

        /// <summary>
        /// Ribbon handed over by Office in CallBackOnLoad. It is null until then, so every use goes
        /// through a null check or the null-conditional operator.
        /// </summary>
        private Microsoft.Office.Core.IRibbonUI _theRibbon;

        /// <summary>
        /// Cached send mode. It is null until SendMode is first read, which fills it from the
        /// startup settings; after that it changes only through the SendMode setter.
        /// </summary>
        private OutlookSendMode? _sendMode;

        #endregion

        #region ctors...

        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookConnect"/> class.
        /// </summary>
        public OutlookConnect()
        {
            // Tracing is initialised before anything is recorded, so the information line below
            // and any error raised by InitializeExceptionHandlers end up in the trace.
            try
            {
                InitializeTracing();

                DmsRecorder.RecordInformation(Reasons.AddIn, OpCodes.AddInModule.OutlookConnect, "OI-Tracing for Outlook initialized");

                InitializeExceptionHandlers();
            }
            catch (Exception exception)
            {
                // Exceptions for which IsSystemException is true are rethrown. All others are only
                // recorded, so construction still completes if setting up the handlers fails.
                // Every entry point below follows this same catch rule.
                if (DmsExceptionHelper.IsSystemException(exception))
                    throw;

                DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookConnect, null, exception);
            }
        }

        #endregion

        #region IDTExtensibility2 members

        /// <summary>
        /// Called when [connection].
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="connectMode">The connect mode.</param>
        /// <param name="addInInst">The add in inst.</param>
        /// <param name="custom">The custom.</param>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // The adapter resolved inside this scope is what every later ribbon action depends on.
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookOnConnection, null, null, this))
            {
                try
                {
                    // If resolving or wiring the adapter throws, ApplicationAdapter is not
                    // assigned here. The ribbon actions then find no adapter and record that
                    // instead of acting.
                    this.ApplicationAdapter = this.GetApplicationAdapter(application);

                    scope.RecordInformation("Outlook - application-adapter " + ((this.ApplicationAdapter == null) ? "<null>" : "OK"));
                }
                catch (Exception exception)
                {
                    // Only exceptions accepted by IsSystemException leave the method, so a failed
                    // connection is otherwise just recorded with the connection op-code.
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookOnConnection, null, exception);
                }
            }
        }

        /// <summary>
        /// Called when [disconnection].
        /// </summary>
        /// <param name="disconnectMode">The disconnect mode.</param>
        /// <param name="custom">The custom.</param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // Nothing is torn down on disconnection; the block only opens and disposes a recorder
            // scope for this event.
            using (DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookOnDisconnection, null, null, this))
            {
            }
        }

        /// <summary>
        /// Called when [add ins update].
        /// </summary>
        /// <param name="custom">The custom.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
            // Like OnDisconnection, this event and OnStartupComplete below only open and dispose a
            // recorder scope.
            using (DmsRecorder.RecordScope(Reasons.AddIn, OpCodes.AddInModule.OutlookOnAddInsUpdate, null, null, this))
            {
            }
        }

        /// <summary>
        /// Called when [startup complete].
        /// </summary>
        /// <param name="custom">The custom.</param>
        public void OnStartupComplete(ref Array custom)
        {
            using (DmsRecorder.RecordScope(Reasons.AddIn, OpCodes.AddInModule.OutlookOnStartupComplete, null, null, this))
            {
            }
        }

        /// <summary>
        /// Called when [begin shutdown].
        /// </summary>
        /// <param name="custom">The custom.</param>
        public void OnBeginShutdown(ref Array custom)
        {
            // Of the lifecycle events, only shutdown writes an explicit trace line inside its
            // scope.
            using (var scope = DmsRecorder.RecordScope(Reasons.AddIn, OpCodes.AddInModule.OutlookOnBeginShutdown, null, null, this))
            {
                scope.RecordInformation("Outlook-Event: OnBeginShutdown");
            }
        }

        #endregion

        #region IRibbonExtensibility members...

        /// <summary>
        /// Gets the custom UI.
        /// </summary>
        /// <param name="ribbonId">The ribbon id.</param>
        /// <returns>System.String.</returns>
        public string GetCustomUI(string ribbonId)
        {
            // Assigned on every path, including the catch, so the scope records a defined value
            // and the method always returns a string.
            string ribbon;

            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookGetCustomUi, "ribbon-Id = " + ribbonId, null, this))
            {
                try
                {
                    // Office calls this once per ribbon id and uses the returned XML. Each known
                    // Outlook window type has its own XML resource; for example, the id
                    // Microsoft.Outlook.Mail.Read gets UI_MailRead and the main window
                    // (Microsoft.Outlook.Explorer) gets UI_OutlookExplorer.
                    switch (ribbonId)
                    {
                        case "Microsoft.Outlook.Mail.Compose":
                            ribbon = AppResources.UI_MailCompose;
                            break;
                        case "Microsoft.Outlook.Mail.Read":
                            ribbon = AppResources.UI_MailRead;
                            break;
                        case "Microsoft.Outlook.Appointment":
                            ribbon = AppResources.UI_Appointment;
                            break;
                        case "Microsoft.Outlook.Contact":
                            ribbon = AppResources.UI_Contact;
                            break;
                        case "Microsoft.Outlook.Task":
                            ribbon = AppResources.UI_Task;
                            break;
                        case "Microsoft.Outlook.Explorer":
                            ribbon = AppResources.UI_OutlookExplorer;
                            break;
                        // Any id not listed above is recorded and gets an empty string, so no
                        // custom ribbon is supplied for that window type.
                        default:
                            scope.RecordInformation("Outlook - UNKNOWN ribbon-id " + ribbonId);
                            ribbon = string.Empty;
                            break;
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookGetCustomUi, null, exception);
                    // A failure while reading the resources also falls back to an empty string
                    // instead of propagating into Office.
                    ribbon = string.Empty;
                }

                // Set after the try, so the recorded value covers both the found XML and the empty
                // fallback.
                scope.SetScopeReturnValue(ribbon);
            }

            return ribbon;
        }

        /// <summary>
        /// Calls the back on load.
        /// </summary>
        /// <param name="ribbon">The ribbon.</param>
        public void CallBackOnLoad(Microsoft.Office.Core.IRibbonUI ribbon)
        {
            // ApplicationName is empty when no adapter was resolved, so the scope text is then
            // empty as well.
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookCallBackOnLoad, this.ApplicationName, null, this))
            {
                try
                {
                    if (ribbon != null)
                    {
                        // Kept so that GetLabelTb and OnActionTb can invalidate controls later.
                        this._theRibbon = ribbon;
                        // Makes Office query the send-mode toggle's callbacks again, so its label
                        // and state reflect the SendMode taken from the settings.
                        ribbon.InvalidateControl("cmdShowSendMode");
                        scope.RecordInformation("ribbon refreshed!");
                    }
                    else
                    {
                        // A null ribbon is only traced; _theRibbon keeps whatever value it had
                        // before.
                        scope.RecordInformation("ribbon is <null>!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookCallBackOnLoad, null, exception);
                }
            }
        }

        /// <summary>
        /// Gets the name of the super tip.
        /// </summary>
        /// <param name="oControl">The o control.</param>
        /// <returns>System.String.</returns>
        public string GetSuperTip(Microsoft.Office.Core.IRibbonControl oControl)
        {
            string retVal;

            using (var scope = DmsRecorder.RecordScope(Reasons.AddIn, OpCodes.AddInModule.OutlookGetSuperTip, oControl.Id, null, this))
            {
                try
                {
                    // A known control id gets the English text only when the startup setting
                    // Language is exactly "English", compared case-sensitively. Any other value
                    // gives the German text. Unknown ids get the literal text "Error".
                    switch (oControl.Id)
                    {
                        case "cmdQuery":
                            retVal = (this.StartUpString("Language") == "English") ? "Open documents from PELDEREL" : "Dokumente aus PELDEREL öffnen";
                            break;
                        case "cmdArchive":
                            retVal = this.StartUpString("Language") == "English"
                                      ? "Archive active document to PELDEREL"
                                      : "Aktives Dokument in PELDEREL archivieren";
                            break;
                        case "cmdArchiveNew":
                            retVal = this.StartUpString("Language") == "English"
                                      ? "Archive active document as a new PELDEREL document"
                                      : "Aktives Dokument als neues PELDEREL Dokument archivieren";
                            break;
                        case "cmdArchiveAdd":
                            retVal = this.StartUpString("Language") == "English"
                                      ? "Add active document to an existing PELDEREL document"
                                      : "Aktives Dokument an vorhandes PELDEREL Dokument anhängen";
                            break;
                        case "cmdOpenConfig":
                            retVal = this.StartUpString("Language") == "English"
                                      ? "PELDEREL Configuration"
                                      : "PELDEREL Konfiguration";
                            break;
                        case "cmdShowSendMode":
                            retVal = this.StartUpString("Language") == "English"
                                      ? "Activates or Deactivates SendMode Button"
                                      : "Aktiviert oder Deaktiviert den SendeModus";
                            break;
                        case "cmdInsertLink":
                            retVal = this.StartUpString("Language") == "English"
                                      ? "Inserts a Link to a PELDEREL Document"
                                      : "Fügt einen Verweis zu einem PELDEREL Dokument hinzu";
                            break;
                        default:
                            retVal = "Error";
                            break;
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    // Unlike the other callbacks, a non-system exception here is not recorded; the
                    // supertip simply becomes empty.
                    retVal = string.Empty;
                }
                finally
                {
                    // Nar receives the control on every path, including after an exception. The
                    // other callbacks hand their control to Nar the same way.
                    Nar(oControl);
                }

                scope.SetScopeReturnValue(retVal);
            }

            return retVal;
        }


        /// <summary>
        /// Gets the enabled A button.
        /// </summary>
        /// <param name="oControl">The o control.</param>
        /// <returns><c>true</c> if [is enabled a button], <c>false</c> otherwise</returns>
        public bool GetEnabledABtn(Microsoft.Office.Core.IRibbonControl oControl)
        {
            // The button is enabled only when the setting ShowArchiveButton reads TRUE in any
            // letter case, so "true" and "True" both enable it. Any other text disables it. The
            // four methods below apply the same rule to ShowArchiveAddButton,
            // ShowArchiveNewButton, ShowQueryButton and ShowInsertButton.
            bool retVal = this.StartUpString("ShowArchiveButton").ToUpper(CultureInfo.CurrentCulture) == "TRUE";
            Nar(oControl);
            return retVal;
        }

        /// <summary>
        /// Gets the enabled AA button.
        /// </summary>
        /// <param name="oControl">The o control.</param>
        /// <returns><c>true</c> if [is enabled aa button], <c>false</c> otherwise</returns>
        public bool GetEnabledAABtn(Microsoft.Office.Core.IRibbonControl oControl)
        {
            bool retVal = this.StartUpString("ShowArchiveAddButton").ToUpper(CultureInfo.CurrentCulture) == "TRUE";
            Nar(oControl);
            return retVal;
        }

        /// <summary>
        /// Gets the enabled AN button.
        /// </summary>
        /// <param name="oControl">The o control.</param>
        /// <returns><c>true</c> if [is enabled an button], <c>false</c> otherwise</returns>
        public bool GetEnabledANBtn(Microsoft.Office.Core.IRibbonControl oControl)
        {
            bool retVal = this.StartUpString("ShowArchiveNewButton").ToUpper(CultureInfo.CurrentCulture) == "TRUE";
            Nar(oControl);
            return retVal;
        }

        /// <summary>
        /// Gets the enabled Q button.
        /// </summary>
        /// <param name="oControl">The o control.</param>
        /// <returns><c>true</c> if [is enabled q button], <c>false</c> otherwise</returns>
        public bool GetEnabledQBtn(Microsoft.Office.Core.IRibbonControl oControl)
        {
            bool retVal = this.StartUpString("ShowQueryButton").ToUpper(CultureInfo.CurrentCulture) == "TRUE";
            Nar(oControl);
            return retVal;
        }

        /// <summary>
        /// Gets the enabled IL button.
        /// </summary>
        /// <param name="oControl">The o control.</param>
        /// <returns><c>true</c> if [is enabled il button], <c>false</c> otherwise</returns>
        public bool GetEnabledILBtn(Microsoft.Office.Core.IRibbonControl oControl)
        {
            bool retVal = this.StartUpString("ShowInsertButton").ToUpper(CultureInfo.CurrentCulture) == "TRUE";
            Nar(oControl);
            return retVal;
        }

        /// <summary>
        /// Gets the label tb.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        /// <returns>System.String.</returns>
        public string GetLabelTb(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            // Stays null if the lookup throws, and the toggle then receives a null label.
            string labelText = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookGetLabelTb, null, null, this))
            {
                try
                {
                    // The label is the startup setting whose key is the name of the current mode.
                    // For example, SendAndArchive reads StartUpString("SendAndArchive"). Reading
                    // SendMode here may also trigger its first lazy load.
                    labelText = this.StartUpString(this.SendMode.ToString());

                    // Invalidates every control on the stored ribbon, not only the toggle. Before
                    // CallBackOnLoad has run, the ribbon is null and nothing happens.
                    this._theRibbon?.Invalidate();
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookGetLabelTb, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }

                // The recorded value carries a prefix, while the caller receives the bare label
                // text.
                scope.SetScopeReturnValue("toggle-button-text: " + labelText);
            }

            return labelText;
        }

        /// <summary>
        /// Gets the visible.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        /// <returns><c>true</c> if [is visible], <c>false</c> otherwise</returns>
        public bool GetVisible(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            // Controls bound to this callback are visible in every state.
            Nar(ctrl);

            return true;
        }

        /// <summary>
        /// Gets the image tb.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        /// <returns>Bitmap.</returns>
        public Bitmap GetImageTb(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            // The same sendmode image is returned whatever the current mode; only the label and
            // pressed state change with the mode.
            Bitmap toggleButtonImage = AppResources.sendmode;
            Nar(ctrl);
            return toggleButtonImage;
        }

        /// <summary>
        /// Gets the toggle button enabled.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        /// <returns><c>true</c> if [is toggle button enabled], <c>false</c> otherwise</returns>
        public bool GetToggleButtonEnabled(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            // The toggle is enabled only in the two plain modes. In SendAndArchiveAskMe and
            // SendOnlyAskMe it is disabled.
            bool retVal = (this.SendMode == OutlookSendMode.SendAndArchive) || (this.SendMode == OutlookSendMode.SendOnly);

            Nar(ctrl);

            return retVal;
        }

        /// <summary>
        /// Gets the toggle button pressed.
        /// </summary>
        /// <param name="toggleButton">The toggle button.</param>
        /// <returns><c>true</c> if [is toggle button pressed], <c>false</c> otherwise</returns>
        public bool GetToggleButtonPressed(Microsoft.Office.Core.IRibbonControl toggleButton)
        {
            Nar(toggleButton);

            // Pressed means archiving on send: SendAndArchive and SendAndArchiveAskMe show as
            // pressed, while SendOnly and SendOnlyAskMe do not. Together with the enabled rule, an
            // AskMe mode still shows whether archiving is on even though the button cannot be
            // clicked.
            return (this.SendMode == OutlookSendMode.SendAndArchiveAskMe) || (this.SendMode == OutlookSendMode.SendAndArchive);
        }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        private string ApplicationName => this.GetApplicationNameFromAdapter(this.ApplicationAdapter);

        /// <summary>
        /// Gets the send mode.
        /// </summary>
        /// <value>The send mode.</value>
        private OutlookSendMode SendMode
        {
            get
            {
                // First read only. The value comes from the startup setting SendMode and is
                // cached, so this instance does not see later changes to that setting.
                if (this._sendMode == null)
                {
                    OutlookSendMode sendMode = OutlookSendMode.None;
                    string sendModeSetting = this.StartUpString("SendMode");

                    // An empty or null setting keeps None, which the check below turns into
                    // SendOnly.
                    if (!string.IsNullOrEmpty(sendModeSetting))
                    {
                        // Enum.TryParse without an ignore-case flag matches member names
                        // case-sensitively and also accepts numeric text. Text it cannot parse,
                        // such as "archive", falls back to SendOnly.
                        if (!Enum.TryParse(sendModeSetting, out sendMode))
                            sendMode = OutlookSendMode.SendOnly;
                    }

                    // None is never kept, whether it came from an empty setting or from the text
                    // "None". For example, "SendAndArchiveAskMe" stays as it is, while "" and
                    // "None" both end up as SendOnly.
                    if (sendMode == OutlookSendMode.None)
                        sendMode = OutlookSendMode.SendOnly;

                    // The adapter learns the mode only here and in the setter. If the first read
                    // happens before OnConnection has set the adapter, the adapter is not informed
                    // until the next assignment.
                    this._sendMode = sendMode;
                    (this.ApplicationAdapter as IOfficeOutlookSendModeSupporter)?.SetCurrentSendMode(this._sendMode.Value);
                }
                return this._sendMode.Value;
            }

            set
            {
                // Every assignment, even of an unchanged value, is pushed to the adapter when it
                // implements IOfficeOutlookSendModeSupporter. Adapters without that interface are
                // skipped without notice.
                this._sendMode = value;
                (this.ApplicationAdapter as IOfficeOutlookSendModeSupporter)?.SetCurrentSendMode(this._sendMode.Value);
            }
        }

        /// <summary>
        /// Gets the application adapter.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>IOfficeApplicationAdapter.</returns>
        private IOfficeApplicationAdapter GetApplicationAdapter(object application)
        {
            // A null application is rejected before any scope opens; OnConnection records the
            // exception unless IsSystemException accepts it.
            if (application == null)
            {
                throw new ArgumentNullException("application", "application-object is <null>!");
            }

            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookGetApplicationAdapter, application.GetType().Name, null, this))
            {
                // Reads the host's Name property by late-bound reflection, since the application
                // object arrives only as object.
                var appName = (string) application.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, application, null);

                scope.RecordInformation(appName);

                // The adapter is looked up by that name, so the service registration must use
                // exactly the string the host reports.
                var appAdapter = DmsServiceProvider.GetService<IOfficeApplicationAdapter>(appName);

                // NativeApplication is set before SubscribeOfficeIntegrationEvents, so the adapter
                // already holds its host object when it subscribes.
                appAdapter.NativeApplication = application;
                appAdapter.SubscribeOfficeIntegrationEvents();

                scope.RecordInformation("Outlook - application-adapter created and initialized!");

                return appAdapter;
            }
        }

        /// <summary>
        /// Gets the name of the application from adapter.
        /// </summary>
        /// <param name="applicationAdapter">The application adapter.</param>
        /// <returns>System.String.</returns>
        private string GetApplicationNameFromAdapter(IOfficeApplicationAdapter applicationAdapter)
        {
            // A null adapter and a null name both give an empty string.
            return applicationAdapter?.ApplicationName ?? string.Empty;
        }

        /// <summary>
        /// Toggles the SendMode.
        /// </summary>
        private void ToggleSendMode()
        {
            // Swaps archiving on and off while keeping the AskMe choice. SendAndArchive and
            // SendOnly swap with each other, and so do SendAndArchiveAskMe and SendOnlyAskMe; any
            // other value becomes SendAndArchive. Each branch goes through the setter, so the
            // adapter is told the new mode.
            if (this.SendMode == OutlookSendMode.SendAndArchive)
                this.SendMode = OutlookSendMode.SendOnly;
            else if (this.SendMode == OutlookSendMode.SendOnly)
                this.SendMode = OutlookSendMode.SendAndArchive;
            else if (this.SendMode == OutlookSendMode.SendAndArchiveAskMe)
                this.SendMode = OutlookSendMode.SendOnlyAskMe;
            else if (this.SendMode == OutlookSendMode.SendOnlyAskMe)
                this.SendMode = OutlookSendMode.SendAndArchiveAskMe;
            else
                this.SendMode = OutlookSendMode.SendAndArchive;
        }

        #endregion

        #region IImageLoader members...

        /// <summary>
        /// Loads the image.
        /// </summary>
        /// <param name="imageName">Name of the image.</param>
        /// <returns>IPictureDisp.</returns>
        public IPictureDisp LoadImage(string imageName)
        {
            using (DmsRecorder.RecordScope(Reasons.AddIn, OpCodes.AddInModule.OutlookLoadImage, imageName, null, this))
            {
                try
                {
                    // Office asks for images by the names used in the ribbon XML. Each known name
                    // maps to an embedded bitmap that PictureConverter turns into an IPictureDisp.
                    switch (imageName)
                    {
                        case "query.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.query);
                        case "archive.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.archive);
                        case "archivenew.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.archivenew);
                        case "archiveadd.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.archiveadd);
                        case "config.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.config);
                        case "insert.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.insert);
                        case "sendmode.bmp":
                            return PictureConverter.ImageToPictureDisp(AppResources.sendmode);
                        // An unknown name is recorded as an error and falls through to the null
                        // returned after the scope. A non-system exception during conversion ends
                        // the same way.
                        default:
                            DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookLoadImage, null, "ERROR : " + imageName + " UNKNOWN!");
                            break;
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookLoadImage, null, exception);
                }
            }

            return null;
        }

        #endregion

        #region ribbon actions...

        /// <summary>
        /// Query the specified CTRL.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        public void Query(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookQuery, null, null, this))
            {
                try
                {
                    // Forwards to the adapter's QueryDocument. Without an adapter a
                    // MemberAccessException is thrown and then recorded by the catch, so the click
                    // has no effect beyond the trace. ArchiveNew, AddToDoc and Insert handle a
                    // missing adapter in the same way.
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.QueryDocument();

                        scope.RecordInformation("Outlook - QueryDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("Outlook - application-adapter is <null>!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookQuery, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Archives the new.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        public void ArchiveNew(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookArchiveNew, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.ArchiveNewDocument();

                        scope.RecordInformation("Outlook - ArchiveNewDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("Outlook - application-adapter is <null>!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookArchiveNew, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Archives from expl.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        public void ArchiveFromExpl(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookArchiveFromExpl, null, null, this))
            {
                try
                {
                    // Actions on the explorer selection need the adapter to implement
                    // IOfficeBulkModeSupport. Both a null adapter and an adapter without that
                    // interface give null here.
                    var bulkModeSupport = this.ApplicationAdapter as IOfficeBulkModeSupport;

                    scope.RecordInformation("bulkModeSupport = " + (bulkModeSupport != null ? "OK" : "<null>"));

                    // Without bulk support nothing happens and no error is recorded; only the
                    // trace line above shows it. AddToDocFromExpl handles the same case by
                    // throwing and recording a MemberAccessException.
                    if (bulkModeSupport != null)
                    {
                        bulkModeSupport.ArchiveSelectedDocuments();

                        scope.RecordInformation("Outlook - ArchiveSelectedDocuments DONE!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookArchiveFromExpl, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Adds to document.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        public void AddToDoc(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookAddToDoc, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.AddToDocument();

                        scope.RecordInformation("Outlook - AddToDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("Outlook - application-adapter is <null>!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookAddToDoc, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Adds to document from expl.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        public void AddToDocFromExpl(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookAddToDocFromExpl, null, null, this))
            {
                try
                {
                    var bulkModeSupport = this.ApplicationAdapter as IOfficeBulkModeSupport;

                    scope.RecordInformation("bulkModeSupport = " + (bulkModeSupport != null ? "OK" : "<null>"));

                    // The selected items are handed to the adapter as a whole; a missing bulk
                    // interface is treated as an error below.
                    if (bulkModeSupport != null)
                    {
                        bulkModeSupport.AddSelectedDocumentsToDocument();

                        scope.RecordInformation("Outlook - AddSelectedDocumentsToDocument DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("Outlook - NO bulk-mode support (<null>)!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookAddToDocFromExpl, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Inserts the specified CTRL.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        public void Insert(Microsoft.Office.Core.IRibbonControl ctrl)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookInsert, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        // The link insertion itself happens in the adapter's InsertLink; a missing
                        // adapter is handled as in Query.
                        this.ApplicationAdapter.InsertLink();

                        scope.RecordInformation("Outlook - Insert DONE!");
                    }
                    else
                    {
                        throw new MemberAccessException("Outlook - application-adapter is <null>!");
                    }
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookInsert, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// Ons the action tb.
        /// </summary>
        /// <param name="ctrl">The CTRL.</param>
        /// <param name="pressed">if set to <c>true</c> [pressed].</param>
        public void OnActionTb(Microsoft.Office.Core.IRibbonControl ctrl, bool pressed)
        {
            // The pressed flag from Office only goes into the trace. The new mode comes from
            // ToggleSendMode, which works from the cached mode rather than from the button state.
            using (var scope = DmsRecorder.RecordScope(Reasons.Error, OpCodes.AddInModule.OutlookOnActionTb, $"pressed = {pressed}", null, this))
            {
                try
                {
                    // Toggling first means the following label lookup already reads the new mode.
                    // For example, SendOnly becomes SendAndArchive, and the label is then read
                    // from StartUpString("SendAndArchive").
                    this.ToggleSendMode();
                    // GetLabelTb also invalidates the whole stored ribbon when one is present.
                    this.GetLabelTb(ctrl);
                    this.GetImageTb(ctrl);
                    this.GetVisible(ctrl);

                    // Invalidating the toggle makes Office call its callbacks again, and they now
                    // read the toggled mode. Without a stored ribbon, only a warning is traced.
                    if (this._theRibbon != null)
                        this._theRibbon.InvalidateControl("cmdShowSendMode");
                    else
                        scope.RecordInformation("WARNING: the ribbon is <null>!");
                }
                catch (Exception exception)
                {
                    if (DmsExceptionHelper.IsSystemException(exception))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, OpCodes.AddInModule.OutlookOnActionTb, null, exception);
                }
                finally
                {
                    Nar(ctrl);
                }
            }
        }

        #endregion
    }
}
