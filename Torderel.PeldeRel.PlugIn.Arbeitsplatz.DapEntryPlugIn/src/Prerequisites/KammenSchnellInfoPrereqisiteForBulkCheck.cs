/*
 * Enables the four DokumenteMDI quick-information views only when the chambers-and-associations
 * work area is installed. Check starts from fulfilled and clears the flag when the environment
 * reports that the area is absent, so the outcome equals IsKammernUndVerbaende. The environment is
 * read on every call. KammernPrerequisiteForBulkCheck uses the same test with the opposite result
 * for its views.
 */
using System.Collections.Generic;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn.Prerequisites
{

    public class KammenSchnellInfoPrereqisiteForBulkCheck : Prerequisite
    {
        /// <summary>
        /// the used <see cref="IInstalledEnvironmentManager"/>
        /// </summary>
        private readonly IInstalledEnvironmentManager installedEnvironmentManager;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="installedEnvironmentManager">the used <see cref="IInstalledEnvironmentManager"/></param>
        public KammenSchnellInfoPrereqisiteForBulkCheck(IInstalledEnvironmentManager installedEnvironmentManager)
            : base("K0005161", new List<string> 
                                   {
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Lehrgang",//QuiKamA
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Person",//QuiKamB
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Aktenzeichen",//QuiKamC
                                       "Torderel.PeldeRel.PlugIn.Arbeitsplatz.QuickInfo.DokumenteMDI.Ereignis"})//QuiKamE
        {
            this.installedEnvironmentManager = installedEnvironmentManager;
        }

        /// <summary>
        /// Testable Function.
        /// The default Quick Information is related to the Kammern und Verbände working area
        /// Therefore, the default Quick Information is not enabled when the customer is using Steuern und Finanzen product area.
        /// </summary>
        public override void Check()
        {

            // Defaults to fulfilled so that only a negative IsKammernUndVerbaende reading can turn
            // the check off.
            this.IsFulfilled = true;

            // Example: with the work area installed, the flag stays true; without it, the flag
            // becomes false.
            if (!this.installedEnvironmentManager.GetInstalledEnvironment().IsKammernUndVerbaende)
            {
                this.IsFulfilled = false;
            }
        }
    }
}
