/*
 * Connects the add-in to Word, Excel or PowerPoint and serves every ribbon callback that the host
 * calls. The constructor sets up tracing and exception handlers. OnConnection builds an
 * application adapter from the host's application object. OnDisconnection disposes that adapter
 * and tears down the handlers and tracing. Between these two, the UI XML, the tooltips, the images
 * and the five button handlers all read the shared ApplicationAdapter. Each handler forwards its
 * work to the adapter. Every member rethrows exceptions that IsSystemException flags and records
 * all others, so they do not reach the host.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.ApplicationAdapter;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.Helper;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Extensibility;
using Microsoft.Office.Core;
using stdole;

using AddInModule = Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes.AddInModule;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    /// <remarks>
    /// Do not modify the name of the class. Visual Studio uses the class name as the name
    /// when the Office client attempts to find and load the add-in.
    /// </remarks>
    [ComVisible(true)]
    [Guid("56AAFD31-96C9-4693-BCD5-C7489E78A602")]
    [ProgId("Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect")]
    public sealed class Connect : ConnectBase, IDTExtensibility2, IRibbonExtensibility
    {
        #region constructor

        /// <summary>
        /// Tracing is initialized first so that the information entry just after it, and any
        /// failure in setting up the exception handlers, can already be recorded.
        /// </summary>
        public Connect()
        {
            try
            {
                this.InitializeTracing();

                DmsRecorder.RecordInformation(Reasons.Trace, AddInModule.Connect, "OI-Tracing initialized");

                this.InitializeExceptionHandlers();
            }
            catch (Exception ex)
            {
                // Only exceptions that IsSystemException flags leave the constructor. Any other
                // setup failure is recorded, and the object is still created.
                if (DmsExceptionHelper.IsSystemException(ex))
                    throw;

                DmsRecorder.RecordError(Reasons.Error, AddInModule.Connect, null, ex);
            }
        }

        #endregion

        #region¤<implementation of IDTExtensibility2>

        /// <summary>
        /// unterstützt COM-Adapter
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // The application object is turned into an adapter here. If building it fails, the
            // error is recorded and ApplicationAdapter is not assigned. Every later callback then
            // takes its no-adapter path: GetCustomUI returns an empty string, and the buttons
            // record a MemberAccessException.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OnConnection, null, null, this))
            {
                try
                {
                    this.ApplicationAdapter = this.GetApplicationAdapter(application);
                    // Records whether the service lookup returned an adapter, so a null result
                    // shows up in the trace even though no exception was thrown.
                    rs.RecordInformation("application-adapter " + (this.ApplicationAdapter == null ? "<null>" : "OK"));
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.OnConnection, null, ex);
                }
            }
        }

        /// <summary>
        /// Teardown runs in the reverse order of the constructor. Exception handlers are terminated
        /// before tracing, and both steps sit in the finally so they run even when a system
        /// exception is rethrown.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.OnDisconnection, null, null, this))
                {
                    try
                    {
                        if (this.ApplicationAdapter != null)
                        {
                            // The adapter's event subscriptions are removed before it is disposed,
                            // matching the subscribe step in GetApplicationAdapter.
                            this.ApplicationAdapter.UnsubscribeOfficeIntegrationEvents();
                            rs.RecordInformation("events unsubscribed!");
                        }
                        else
                            rs.RecordInformation("ERROR: application-adapter is <null>!");

                        if (this.ApplicationAdapter != null)
                        {
                            this.ApplicationAdapter.Dispose();
                            // Clearing the reference makes ApplicationName empty and sends any
                            // later button click into the null branch instead of a disposed
                            // adapter.
                            this.ApplicationAdapter = null;

                            rs.RecordInformation("application-adapter disposed and reset!");
                        }
                    }
                    catch (Exception ex)
                    {
                        if (DmsExceptionHelper.IsSystemException(ex))
                            throw;

                        DmsRecorder.RecordError(Reasons.Error, AddInModule.OnDisconnection, null, ex);
                    }
                }
            }
            finally
            {
                this.TerminateExceptionHandlers();
                this.TerminateTracing();
            }
        }

        public void OnAddInsUpdate(ref Array custom)
        {
            // These host events need no work. The empty scope only records that the event arrived.
            using (DmsRecorder.RecordScope(Reasons.Trace, AddInModule.OnAddInsUpdate, null, null, this)) {}
        }

        public void OnStartupComplete(ref Array custom)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, AddInModule.OnStartupComplete, null, null, this)) {}
        }

        public void OnBeginShutdown(ref Array custom)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, AddInModule.OnBeginShutdown, null, null, this)) {}
        }

        #endregion

        #region  <implementation of IRibbonExtensibility>
        /// <summary>
        /// Picks the ribbon XML by the host name the adapter reports. Word and Excel share
        /// UI_WW_EX, and PowerPoint gets UI_PP. For example, an adapter reporting "Microsoft Excel"
        /// yields UI_WW_EX.
        /// </summary>
        public string GetCustomUI(string ribbonId)
        {
            string sResult;

            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.GetCustomUi, this.ApplicationName, null, this))
            {
                try
                {
                    // The match is exact and case-sensitive. With no adapter, ApplicationName is
                    // an empty string, which falls to the default branch.
                    switch (this.ApplicationName)
                    {
                        case "Microsoft Word":
                            sResult = Properties.Resources.UI_WW_EX;
                            break;

                        case "Microsoft Excel":
                            sResult = Properties.Resources.UI_WW_EX;
                            break;

                        case "Microsoft PowerPoint":
                            sResult = Properties.Resources.UI_PP;
                            break;

                        default:
                            rs.RecordInformation("ERROR: invalid application-name " + this.ApplicationName);
                            // An empty string is returned rather than null, both for unknown names
                            // and after a failure.
                            sResult = string.Empty;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.GetCustomUi, null, ex);
                    sResult = string.Empty;
                }

                // The chosen XML is stored on the scope as its return value before the scope ends.
                rs.SetScopeReturnValue(sResult);
            }

            return sResult;
        }

        /// <summary>
        /// die Ribbon wird anschließend regeneriert!
        /// </summary>
        public void CallBackOnLoad(IRibbonUI ribbon)
        {
            // Invalidate tells Office to query all ribbon controls again, so GetSuperTip and
            // LoadImage are called anew after loading.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.CallBackOnLoad, this.ApplicationName, null, this))
            {
                try
                {
                    if (ribbon != null)
                    {
                        ribbon.Invalidate();
                        rs.RecordInformation("ribbon refreshed!");
                    }
                    else
                        rs.RecordInformation("ribbon is <null>!");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.CallBackOnLoad, null, ex);
                }
                finally
                {
                    // Nar runs in the finally, so the ribbon object is passed to it whether the
                    // refresh succeeded, was skipped for null, or failed.
                    this.Nar(ribbon);
                }
            }
        }

        public string GetSuperTip(IRibbonControl oControl)
        {
            string sResult;

            // Tooltip text is chosen by control Id, and the Language setting is read again on
            // every call. For example, Id "cmdArchive" with Language "English" gives "Archive
            // active document to PELDEREL". Any other Language value, including an unset one, gives
            // the German text.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Trace, AddInModule.GetSuperTip, oControl.Id, null, this))
            {
                try
                {
                    switch (oControl.Id)
                    {
                        case "cmdQuery":
                            sResult = this.StartUpString("Language") == "English"
                                                       ? "Open documents from PELDEREL"
                                                       : "Dokumente aus PELDEREL öffnen";
                            break;

                        case "cmdArchive":
                            sResult = this.StartUpString("Language") == "English"
                                                       ? "Archive active document to PELDEREL"
                                                       : "Aktives Dokument in PELDEREL archivieren";
                            break;

                        case "cmdArchiveNew":
                            sResult = this.StartUpString("Language") == "English"
                                                       ? "Archive active document as a new PELDEREL document"
                                                       : "Aktives Dokument als neues PELDEREL Dokument archivieren";
                            break;

                        case "cmdArchiveAdd":
                            sResult = this.StartUpString("Language") == "English"
                                                       ? "Add active document to an existing PELDEREL document"
                                                       : "Aktives Dokument an vorhandes PELDEREL Dokument anhängen";
                            break;

                        case "cmdOpenConfig":
                            sResult = this.StartUpString("Language") == "English"
                                                       ? "PELDEREL Configuration"
                                                       : "PELDEREL Konfiguration";
                            break;

                        case "cmdInsertLink":
                            sResult = this.StartUpString("Language") == "English"
                                                       ? "Inserts a Link to a PELDEREL Document"
                                                       : "Fügt einen Verweis zu einem PELDEREL Dokument hinzu";
                            break;

                        default:
                            // An Id not listed here gets the literal text "Error" rather than an
                            // empty string.
                            sResult = "Error";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    // A non-system failure yields an empty tooltip. No error entry is written in
                    // this method.
                    sResult = string.Empty;
                }
                finally
                {
                    this.Nar(oControl);
                }

                rs.SetScopeReturnValue(sResult);
            }

            return sResult;
        }

        /// <remarks>
        /// wird ueber die bestehende Anwendungsverbindung aus dem Appl-Adapter-Objekt ermittelt!
        /// </remarks>
        private string ApplicationName
        {
            // The name is fetched anew on each read from the current adapter, so it becomes empty
            // as soon as OnDisconnection clears the adapter.
            get
            {
                return this.GetApplicationNameFromAdapter(this.ApplicationAdapter);
            }
        }

        #endregion

        #region helper

        /// <summary>
        /// get-instance-method
        /// </summary>
        private IOfficeApplicationAdapter GetApplicationAdapter(object application)
        {
            // This check runs before the scope opens, so the exception is not traced here.
            // OnConnection catches and records it.
            if (application == null)
                throw new ArgumentNullException("application", "application-object is <null>!"); 

            IOfficeApplicationAdapter applicationAdapter;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Error, AddInModule.GetApplicationAdapter, application.GetType().Name, null, this))
            {
                // The host object arrives as a plain object, so its Name property is read by late
                // binding. The result, such as "Microsoft Word", is both traced and used as the
                // service key.
                string nativeName = (string) application.GetType().InvokeMember("Name", BindingFlags.GetProperty, binder: null, target: application, args: null);

                scope.RecordInformation(nativeName);

                // Adapter aufbauen
                applicationAdapter = DmsServiceProvider.GetService<IOfficeApplicationAdapter>(nativeName);

                // The adapter receives the native application object before it subscribes to
                // events, and it is returned only after both steps have succeeded.
                applicationAdapter.NativeApplication = application;

                applicationAdapter.SubscribeOfficeIntegrationEvents();

                scope.RecordInformation("application-adapter created and initialized!");
            }

            return applicationAdapter;
        }

        /// <remarks>
        /// Es wird der Anwendungsname aus dem übergebenen Adaptet abgerufen
        /// </remarks>
        private string GetApplicationNameFromAdapter(IOfficeApplicationAdapter applicationAdapter)
        {
            // A null adapter and an adapter reporting a null name both give an empty string, so
            // callers never see null.
            return (applicationAdapter == null ? null : applicationAdapter.ApplicationName) ?? string.Empty;
        }
        #endregion

        #region¤<image-loader>

        /// <summary>
        /// Laden der Image-Ressourcen für den COM-Ribbon-Controller (UI-Office 2007/2010)
        /// </summary>
        public IPictureDisp LoadImage(string imageName)
        {
            // Maps the fixed image names from the ribbon XML to embedded resources and converts
            // each one to an IPictureDisp. Names must match exactly, including the ".bmp"
            // extension and letter case.
            using (DmsRecorder.RecordScope(Reasons.Trace, AddInModule.LoadImage, imageName, null, this))
            {
                try
                {
                    switch (imageName)
                    {
                        case "query.bmp":
                            return PictureConverter.ImageToPictureDisp(Properties.Resources.query);

                        case "archive.bmp":
                            return PictureConverter.ImageToPictureDisp(Properties.Resources.archive);

                        case "archivenew.bmp":
                            return PictureConverter.ImageToPictureDisp(Properties.Resources.archivenew);

                        case "archiveadd.bmp":
                            return PictureConverter.ImageToPictureDisp(Properties.Resources.archiveadd);

                        case "config.bmp":
                            return PictureConverter.ImageToPictureDisp(Properties.Resources.config);

                        case "insert.bmp":
                            return PictureConverter.ImageToPictureDisp(Properties.Resources.insert);

                        default:
                            // An unknown image name is recorded as an error and returns null
                            // instead of throwing.
                            DmsRecorder.RecordError(Reasons.Error, AddInModule.LoadImage, null, "ERROR : " + imageName + " UNKNOWN!");
                            return null;
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.LoadImage, null, ex);
                    // A conversion or resource failure also returns null, after the error has been
                    // recorded.
                    return null;
                }
            }
        }
        #endregion

        #region¤COM-proxy

        /// <summary>
        /// message-bus-method!
        /// </summary>
        public void Query(IRibbonControl ctrl)
        {
            // Opens stored documents through the adapter. A missing adapter is raised as a
            // MemberAccessException on purpose, so it passes through the same catch and is
            // recorded as an error instead of silently doing nothing.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.Query, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.QueryDocument();
                        rs.RecordInformation("QueryDocument DONE!");
                    }
                    else
                        throw new MemberAccessException("application-adapter is <null>!");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.Query, null, ex);
                }
                finally
                {
                    // Every button handler passes its control to Nar in a finally, whatever the
                    // outcome.
                    this.Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// message-bus-method!
        /// </summary>
        public void Archive(IRibbonControl ctrl)
        {
            // Same pattern as Query, but it archives the active document through the adapter.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.Archive, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.ArchiveActiveDocument();
                        rs.RecordInformation("ArchiveActiveDocument DONE!");
                    }
                    else
                        throw new MemberAccessException("application-adapter is <null>!");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.Archive, null, ex);
                }
                finally
                {
                    this.Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// message-bus-method!
        /// </summary>
        public void ArchiveNew(IRibbonControl ctrl)
        {
            // Same pattern, but the active document is archived as a new document instead of into
            // an existing one.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.ArchiveNew, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.ArchiveNewDocument();
                        rs.RecordInformation("ArchiveNewDocument DONE!");
                    }
                    else
                        throw new MemberAccessException("application-adapter is <null>!");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.ArchiveNew, null, ex);
                }
                finally
                {
                    this.Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// message-bus-method!
        /// </summary>
        public void AddToDoc(IRibbonControl ctrl)
        {
            // Same pattern, but the active document is attached to a document that already exists.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.AddToDoc, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.AddToDocument();
                        rs.RecordInformation("AddToDocument DONE!");
                    }
                    else
                        throw new MemberAccessException("application-adapter is <null>!");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.AddToDoc, null, ex);
                }
                finally
                {
                    this.Nar(ctrl);
                }
            }
        }

        /// <summary>
        /// message-bus-method!
        /// </summary>
        public void InsertLink(IRibbonControl ctrl)
        {
            // Same pattern, but a link is inserted into the active document. The scope records
            // completion only when the adapter call returns without throwing.
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Error, AddInModule.InsertLink, null, null, this))
            {
                try
                {
                    if (this.ApplicationAdapter != null)
                    {
                        this.ApplicationAdapter.InsertLink();
                        rs.RecordInformation("InsertLink DONE!");
                    }
                    else
                        throw new MemberAccessException("application-adapter is <null>!");
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                        throw;

                    DmsRecorder.RecordError(Reasons.Error, AddInModule.InsertLink, null, ex);
                }
                finally
                {
                    this.Nar(ctrl);
                }
            }
        }
        #endregion
    }
}
