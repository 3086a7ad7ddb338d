/*
 * Base class for the shared-layer op-code classes. It fixes the component part of every code and
 * lists the module numbers that subclasses choose from.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Base.Business.OpCodes
{
    public abstract class SharedLayerBusinessComponent : DmsApplication
    {
        protected const Component COMPONENT = Component.SHARED_LAYER_BUSINESS;

        /// <summary>
        /// Only None is numbered explicitly, so the others take 1 to 5 in order, and inserting a
        /// member would renumber later modules and change their codes.
        /// </summary>
        protected enum Module
        {
            None = 0,
            ClientPersistenceService,
            OrderPersistenceService,
            CaseFilePersistenceService,
            DocumentPersistenceService,
            DocumentComposerService
        }
    };
}
