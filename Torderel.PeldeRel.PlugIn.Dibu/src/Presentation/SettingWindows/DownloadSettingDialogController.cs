/*
 * Serves the download-settings dialog by reading and writing the settings value through the
 * document manager, listing document status values and opening context help. Both services are
 * looked up lazily from the owning work item's service collection and then cached. The dialog's
 * state is kept in two properties, and ActualSettingsValue is the value that a later write
 * persists. Read failures are logged and return an empty string, write failures are logged and
 * swallowed, and only the archive lookup lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.PlugIn.Dibu.Interface;
using Torderel.PeldeRel.PlugIn.Dibu.Workflow;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;

namespace Torderel.PeldeRel.PlugIn.Dibu.Presentation.SettingWindows
{
    public sealed class DownloadSettingDialogController : Controller
    {
        private IDibuDocumentManager _dibuDocumentManager;
        /// <summary>
        /// The lookup runs on each access until it yields a non-null service, and the result is
        /// then cached. WorkItem is cast to the framework work item type only to reach its Services
        /// collection.
        /// </summary>
        private IDibuDocumentManager DibuDocumentManager
        {
            get { return _dibuDocumentManager ?? (_dibuDocumentManager = ((Torderel.Framework.WorkItemModel.WorkItem)WorkItem).Services.Get<IDibuDocumentManager>()); }
        }

        private ISaperionAccessController _saperionAccessController;
        private ISaperionAccessController SaperionAccessController
        {
            get { return _saperionAccessController ?? (_saperionAccessController = ((Torderel.Framework.WorkItemModel.WorkItem)WorkItem).Services.Get<ISaperionAccessController>()); }
        }

        internal bool IsSettingDirty { get; set; }
        /// <summary>
        /// WriteSettingsToProgramIni writes whatever this holds, so it must be assigned before that
        /// call.
        /// </summary>
        internal string ActualSettingsValue { get; set; }

        internal DownloadSettingDialogWorkItem DownloadSettingDialogWorkItem
        {
            get { return WorkItem as DownloadSettingDialogWorkItem; }
        }

        #region Methods

        internal string ReadSettingsFromProgramIni()
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                try
                {
                    // Any exception from the manager is logged, and an empty string is returned in
                    // its place. Callers cannot tell a failed read from a setting that is truly
                    // blank.
                    string returnValue = DibuDocumentManager.ReadSettingsFromProgramIni();

                    Tracer.SetMethodReturnValue(trace, returnValue);

                    return returnValue;
                }
                catch (Exception exception)
                {
                    Tracer.ErrorException("Torderel.PeldeRel.PlugIn.Dibu", exception);
                    return string.Empty;
                }
            }
        }

        internal void WriteSettingsToProgramIni()
        {
            using( Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, null) )
            {
                try
                {
                    // Errors are logged and not rethrown, so the caller gets no sign that the save
                    // failed.
                    DibuDocumentManager.WriteSettingsToProgramIni(ActualSettingsValue);
                }
                catch( Exception exception )
                {
                    Tracer.ErrorException("Torderel.PeldeRel.PlugIn.Dibu", exception);
                }
            }
        }

        internal IList<string> GetStatus(string ddcName)
        {
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, ddcName))
            {
                // The comparison ignores case and culture. "i_beleg" therefore selects the voucher
                // status table even when Kammern is installed, and any other name falls through to
                // the Kammern check and then to the default document status table.
                if (string.Compare(ddcName, "I_BELEG", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Belege");
                    return DibuDocumentManager.GetDokuStatus("dbo.N_BELEG_STATUS");
                }

                if (DibuDocumentManager.DmsSzenario.IsKammernInstalled)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Kammern");
                    return DibuDocumentManager.GetDokuStatus("dbo.N_BO_DOKU_STATUS");
                }

                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Dokumente");
                return DibuDocumentManager.GetDokuStatus("dbo.N_DOKU_STATUS");
            }
        }

        internal string GetImportArchivFromProgramIni()
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                // Reads key "Application-DI" in section "DVDDMA" with an empty default. There is
                // no try block, so read errors propagate to the caller.
                string returnValue = SaperionAccessController.ReadString("DVDDMA",
                                                                         "Application-DI",
                                                                         string.Empty);

                Tracer.SetMethodReturnValue(trace, returnValue);

                return returnValue;
            }
        }

        /// <summary>
        /// Show our Help
        /// </summary>
        internal void ShowHelp()
        {
            IHelpManager helpManager = ((Torderel.Framework.WorkItemModel.WorkItem)this.WorkItem).Services.Get<IHelpManager>();

            // When the help manager or the link is missing, the method does nothing and gives no
            // feedback.
            if (helpManager != null)
            {
                IHelpLink link = helpManager.GetHelpLink("HelpLink.Torderel.Arbeitsplatz.ViewPage.DMS.DiBu.DownloadSettingsDialog");

                if (link != null)
                {
                    HelpObjectInfo helpObjectInfo = new HelpObjectInfo(WorkItem);
                    helpManager.HelpProvider.ExecuteHelpLink(helpObjectInfo, link);
                }
            }
        }
        #endregion
    }
}
