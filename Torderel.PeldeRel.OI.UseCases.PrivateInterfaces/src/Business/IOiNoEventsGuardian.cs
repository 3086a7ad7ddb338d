/*
 * Contract that hands back a guard for a block on one document adapter.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiNoEventsGuardian {
        IOiNoEventsGuard GuardNoEventsBlock(IOfficeDocumentAdapter documentAdapter);
    }
}
