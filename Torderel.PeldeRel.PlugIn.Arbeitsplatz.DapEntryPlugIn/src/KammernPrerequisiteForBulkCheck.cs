/*
 * Enables the Dokumente and Belege quick-information views only when the chambers-and-associations
 * work area is not installed. Check sets IsFulfilled to the negation of IsKammernUndVerbaende,
 * which it reads from the environment on every call. These views are also named by other checks
 * built in the entry point.
 */
using System.Collections.Generic;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn
{
    public class KammernPrerequisiteForBulkCheck : Prerequisite
    {
        /// <summary>
        /// the used <see cref="IInstalledEnvironmentManager"/>
        /// </summary>
        private readonly IInstalledEnvironmentManager installedEnvironmentManager;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="installedEnvironmentManager">the used <see cref="IInstalledEnvironmentManager"/></param>
        public KammernPrerequisiteForBulkCheck(IInstalledEnvironmentManager installedEnvironmentManager)
            : base("K0005161",
                   new List<string> 
                       {
                           "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Dokumente", //QuiProF
                           "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.Belege",//QuiKamF
                       })
        {
            this.installedEnvironmentManager = installedEnvironmentManager;
        }

        /// <summary>
        /// Testable Function.
        /// </summary>
        public override void Check()
        {
            this.IsFulfilled = true;

            // Example: IsKammernUndVerbaende true gives false here, and false leaves the default
            // true.
            if (this.installedEnvironmentManager.GetInstalledEnvironment().IsKammernUndVerbaende)
            {
                this.IsFulfilled = false;
            }
        }
    }

}
