/*
 * Supplies one settings tab with its saved queries and status values, depending on whether
 * ContentType is Belege or Dokumente. GetQueries resolves the AP context for that type from the
 * scenario, then loads the queries of the active user's default DMS context. GetStatus reads the
 * status table that matches the type. Both store their result in the property for that type.
 * SessionSettings creates the DibuSettings object in WorkItem.State that the dialog's OK later
 * writes back.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.Business.Queries;
using Torderel.PeldeRel.Interface.Dms;
using Torderel.PeldeRel.PlugIn.Dibu.Interface;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.PlugIn.Dibu.Business;

namespace Torderel.PeldeRel.PlugIn.Dibu.Presentation.SettingWindows
{
    public class AccountingSettingDialogTabContentController : Controller
    {
        IDibuDocumentManager _dibuDocumentManager;
        private IContextManager _contextManager;

        internal IDibuDocumentManager DibuDocumentManager =>
            _dibuDocumentManager ?? (_dibuDocumentManager = WorkItem.Services.Get<IDibuDocumentManager>());

        internal IContextManager ContextManager =>
            _contextManager ?? (_contextManager = WorkItem.Services.Get<IContextManager>());


        internal IAPContext APContext { get; set; }
        internal IQueryCollection BelegeQueryCollection { get; set; }
        internal IQueryCollection DokumenteQueryCollection { get; set; }
        internal IList<string> BelegeStatusList { get; set; }
        internal IList<string> DokumenteStatusList { get; set; }
        /// <summary>
        /// Must be "Belege" or "Dokumente" before GetQueries or GetStatus runs; a null value makes
        /// their Equals calls throw.
        /// </summary>
        internal string ContentType { get; set; }

        internal DibuSettings SessionSettings
        {
            get
            {
                //Lege im AccountingSettingDialogWorkItem in WorkItem.State ein DibuSettings-Objekt an.
                if (WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.DibuSessionSettings"] == null)
                {
                    // Created on first read, so every tab content and the dialog's OK handler,
                    // which reads the same key, share one DibuSettings object.
                    WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.DibuSessionSettings"] = new DibuSettings();
                }
                return WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.DibuSessionSettings"] as DibuSettings; 
            }
        }

        internal IQueryCollection GetQueries()
        {
            using (Tracer.TraceMethod())
            {
                
                // APContext is assigned only for the two known types, so any other ContentType
                // reuses the context from an earlier call, or null.
                if (ContentType.Equals("Dokumente"))
                {
                    APContext = ContextManager.GetAPContextByID(System.Convert.ToInt32(DibuDocumentManager.DmsSzenario.ApContextIdForDokumente));
                }
                if(ContentType.Equals("Belege"))
                {
                    APContext = ContextManager.GetAPContextByID((System.Convert.ToInt32(DibuDocumentManager.DmsSzenario.ApContextIdForBelege)));
                }

                if(APContext == null)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "AP Context is NULL");
                    return null;
                }

                // Returns null both when no user is authenticated and when the AP context is
                // missing, so callers cannot tell these cases apart from the result.
                if (ContextManager.IsUserAuthenticated)
                {
                    var user = ContextManager.GetActiveUser();
                    var context = ContextManager.GetDefaultDMSContextForAPContext(APContext, user);
                    var queryCollection = WorkItem.Services.Get<IQueryManager>().GetQueriesByContext(context);
                    if (ContentType.Equals("Dokumente"))
                    {                        
                        DokumenteQueryCollection = queryCollection;

                    }
                    if(ContentType.Equals("Belege"))
                    {

                        BelegeQueryCollection = queryCollection;
                    }



                    return queryCollection;
                }
            }
            return null;
        }

        internal IList<string> GetStatus()
        {
            using (Tracer.TraceMethod())
            {
                // Any ContentType other than Belege takes the document path. For example,
                // Dokumente reads N_BO_DOKU_STATUS when IsKammernInstalled is true and
                // N_DOKU_STATUS when it is false; either result goes into DokumenteStatusList.
                if (ContentType.Equals("Belege"))
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Belege");
                    var belegeStatusList = DibuDocumentManager.GetDokuStatus("dbo.N_BELEG_STATUS");
                    BelegeStatusList = belegeStatusList;
                    return belegeStatusList;
                }
                
                if (DibuDocumentManager.DmsSzenario.IsKammernInstalled)
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Kammern");
                    var kammerStatusList = DibuDocumentManager.GetDokuStatus("dbo.N_BO_DOKU_STATUS");
                    DokumenteStatusList = kammerStatusList;
                    return kammerStatusList;
                }
                else
                {
                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Dokumente");
                    var firmenStatusList = DibuDocumentManager.GetDokuStatus("dbo.N_DOKU_STATUS");
                    DokumenteStatusList = firmenStatusList;
                    return firmenStatusList;
                }
            }
        }

        /// <summary>
        /// Drops the cached services so the next access to ContextManager or DibuDocumentManager
        /// resolves them again from WorkItem.Services; the other stored properties keep their
        /// values.
        /// </summary>
        internal void ClearFields()
        {
            using (Tracer.TraceMethod())
            {
                _contextManager = null;
                _dibuDocumentManager = null;
            }
        }
    }
}
