/*
 * Process-wide flags and the main SynchronizationContext, kept in static properties that every
 * caller in the AppDomain shares.
 */
using System.Threading;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public static class OiUseCaseEnvironmentInfo {
        public static bool CloseWithinUseCase { get; set; }
        public static bool ExplicitCloseInLawyerContext { get; set; }
        public static SynchronizationContext MainSyncContext { get; set; }
    }
}
