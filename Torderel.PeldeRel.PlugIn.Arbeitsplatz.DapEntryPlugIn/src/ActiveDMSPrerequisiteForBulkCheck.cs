/*
 * Decides whether the note commands, quick-information views and search page listed in its
 * constructor are enabled, by testing that the environment's master active document system is
 * "DMSPro". The entry point hands in the installed environment manager, and this class stores it.
 * The manager is queried only when Check runs, not at construction. Check writes the outcome to
 * IsFulfilled and traces the raw value it compared.
 */
using System.Collections.Generic;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn
{
    /// <summary>
    /// Prerequisite check, that DMS intenteded in Environment is installed or not.
    /// </summary>
    public class ActiveDMSPrerequisiteForBulkCheck : Prerequisite
    {
        /// <summary>
        /// Shared with the other environment-based checks built by the entry point; it is assigned
        /// once in the constructor and only read afterwards.
        /// </summary>
        private IInstalledEnvironmentManager installedEnvironmentManager;
        /// <summary>
        /// constructur (always called, even if other checks failed before)
        /// </summary>
        /// <param name="installedEnvironmentManager">Parameter passed over by
        /// <see cref="PrerequisitesEntryPoint"/>'s Property <see cref="Torderel.Arbeitsplatz.Core.PlugIns.IPrerequisitesEntryPoint.WorkItem"/>
        ///  is injected by framework</param>
        public ActiveDMSPrerequisiteForBulkCheck(IInstalledEnvironmentManager installedEnvironmentManager)
            : base("K0005161", new List<string>
                                   {
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.ContextLink.Telefonie.CreateNote",//CreateNote_Telefonie
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.ContextLink.Mdt.CreateNote",//CreateNote_MDT
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.ContextLink.Auftrag.CreateNote",//CreateNote_Auftrag
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.ContextLink.KisAuftrag.CreateNote",//CreateNote_KIS_Auftrag
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.ContextLink.LstAkte.CreateNote",//CreateNote_LST_Akte
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.ContextLink.Leistung.CreateNote",//CreateNote_Leistung
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente",//QuiProF
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Belege",//QuiKamF
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente.Kammern", //QuiKamD
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente.RPClassic",//QuiProD
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Lehrgang",//QuiKamA
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Person",//QuiKamB
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Aktenzeichen",//QuiKamC
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Ereignis",//QuiKamE
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.PropertyPageWorkItem.Key"//Suchmaske
                                   })
        {
            this.installedEnvironmentManager = installedEnvironmentManager;
        }

        ///<summary>
        /// Makes the checks.
        ///</summary>
        public override void Check()
        {
            // The environment is fetched on every Check call, so the result follows the
            // environment at check time rather than at construction.
            IInstalledEnvironment installedEnvironment = installedEnvironmentManager.GetInstalledEnvironment();

            string activeDms = installedEnvironment.MasterActiveDMS;

            // An exact, case-sensitive comparison: "DMSPro" gives true, while "dmspro", a null
            // value or any other name gives false.
            IsFulfilled = activeDms == "DMSPro";
            // Logged after the decision and regardless of its outcome, so the trace shows which
            // value caused a failed check.
            Tracer.Information("Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn", "activeDMS:{0}", activeDms);
        }
    }
}
