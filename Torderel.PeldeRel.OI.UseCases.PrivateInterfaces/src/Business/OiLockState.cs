/*
 * Lock states a caller can request; None is the default, zero.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public enum OiLockState {
        None,
        Locked,
        Unlocked
    }
}
