/*
 * Contract that hands back a guard object for a requested lock state.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiLockGuardian {
        IOiLockGuard GuardLockState(OiLockState requestedState, IDmsDocument document);
    }
}
