/*
 * Fixes the component and module numbers that both tool modules build into their trace codes.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace PeldeRel.Configuration.Interface.OpCodes
{
    /// <summary>
    /// Konfiguration Tool Element of the Operation Manual.
    /// </summary>
    public abstract class DmsKonfigToolModule : DmsApplication
    {
        protected const DmsApplication.Component COMPONENT = DmsApplication.Component.Konfigurationswerkzeug;

        /// <summary>
        /// In theses region are sections for each module, in a own file to protect a easy way of merges.

        /// Module category.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// Data codes carry 1 and workflow codes 2, which keeps equal code numbers apart;
            /// renumbering changes every code issued.
            /// </summary>
            Data = 1,
            WorkFlow = 2
        }
    }
}
