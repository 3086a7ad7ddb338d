/*
 * Builds, on first request, the list of prerequisites the framework evaluates for this add-in, and
 * returns that same list on every later call. The framework injects the WorkItem through the
 * ServiceDependency property, and it must be set before GetPrerequisites runs. GetPrerequisites
 * takes the installed environment manager from the work item's services and passes that one
 * instance to the DMS and Kammern checks. Two further checks are built from a list of view names
 * and a single code each. Errors while building are traced and swallowed rather than thrown.
 */
using System;
using System.Collections.Generic;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn.Prerequisites;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn
{
    /// <summary>
    /// Implementation of <see cref="IPrerequisitesEntryPoint"/>.
    /// </summary>
    public sealed class PrerequisitesEntryPoint : IPrerequisitesEntryPoint
    {
        /// <summary>
        /// Collection for saving the prerequisites
        /// </summary>
        private IList<Prerequisite> prerequisites;

        /// <summary>
        /// WorkItem 
        /// </summary>
        private WorkItem workItem;

        /// <summary>
        /// Set by the framework's dependency injection; GetPrerequisites reads workItem.Services,
        /// so calling it before injection ends in the catch block.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get
            {
                return workItem;
            }
            set
            {
                workItem = value;
            }
        }

        /// <summary>
        /// Creates the prerequisites.
        /// </summary>
        /// <returns>
        /// Collection of Prerequisites.
        /// </returns>
        public IList<Prerequisite> GetPrerequisites()
        {
            try
            {
                // Builds the list lazily, only once; later calls skip this block and return the
                // cached instances without recreating the checks.
                if (prerequisites == null)
                {
                    // Assigned before any check is added, so if a later step throws, the checks
                    // added so far remain cached and are returned on every later call as well.
                    prerequisites = new List<Prerequisite>();

                    IInstalledEnvironmentManager installedEnvironmentManager = workItem.Services.Get<IInstalledEnvironmentManager>(true);

                    ActiveDMSPrerequisiteForBulkCheck preQActiveDMS = new ActiveDMSPrerequisiteForBulkCheck(installedEnvironmentManager);
                    prerequisites.Add(preQActiveDMS);

                    // The quick-information views that the NukoPrerequisiteForBulkCheck below ties
                    // to code "0202".
                    IList<string> quickInfo = new List<string>()
                                                  {
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente",//QuiProF
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente.Kammern", //QuiKamD
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente.RPClassic",//QuiProD
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Lehrgang",//QuiKamA
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Person",//QuiKamB
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Aktenzeichen",//QuiKamC
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Ereignis"//QuiKamE
                                                  };

                    // IsFulfilled is read for the trace right after construction, and this method
                    // makes no Check call first, so the log shows the state the constructor
                    // leaves.
                    Prerequisite preQ_0202 = new NukoPrerequisiteForBulkCheck("K0005000", quickInfo, new List<string> {"0202"});
                    Tracer.Information(
                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn",
                       "Nuko_0202: {0}",
                       preQ_0202.IsFulfilled);
                    prerequisites.Add(preQ_0202);

                    // The Belege view is kept apart from the other views above because it is tied
                    // to a different code, "0237".
                    IList<string> quickInfoBelege = new List<string>()
                                                  {
                                                      "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Belege",//QuiKamF
                                                  };

                    Prerequisite preQ_0237 = new NukoPrerequisiteForBulkCheck("K0005000", quickInfoBelege, new List<string> { "0237" });
                    Tracer.Information(
                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn",
                       "Nuko_0237: {0}",
                       preQ_0237.IsFulfilled);
                    prerequisites.Add(preQ_0237);

                    // This check and the next take opposite results from IsKammernUndVerbaende, so
                    // in any environment exactly one of the two is fulfilled.
                    KammernPrerequisiteForBulkCheck preQKammernForBulkCheck = new KammernPrerequisiteForBulkCheck(installedEnvironmentManager);
                    prerequisites.Add(preQKammernForBulkCheck);

                    KammenSchnellInfoPrereqisiteForBulkCheck preQKammenSchnellInfoForBulkCheck = new KammenSchnellInfoPrereqisiteForBulkCheck(installedEnvironmentManager);
                    prerequisites.Add(preQKammenSchnellInfoForBulkCheck);

                }
            }
            catch (Exception exc)
            {
                // Only traced; the exception does not propagate, and the caller still receives the
                // list.
                Tracer.Error(
                    "Torderel.PeldeRel.PlugIn.Arbeitsplatz.PlugIn",
                    "Fehler in: 'System.Collections.Generic.IList<Prerequisite> GetPrerequisites()': {0}",
                    exc);
            }

            // Never null once the method has run, but possibly holding fewer checks after an
            // error.
            return prerequisites;
        }
    }

}
