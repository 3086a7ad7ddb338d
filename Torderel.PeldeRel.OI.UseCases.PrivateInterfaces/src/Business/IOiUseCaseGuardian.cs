/*
 * Disposable contract that hands out a use-case guard for an application and use case, optionally
 * with UI feedback, and releases it again.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiUseCaseGuardian : IDisposable {
        IOiUseCaseGuard GuardOiUseCase(
            OiApplication application,
            OiUseCase useCase,
            bool withUiFeedback
        );
        void UnguardOiUseCase(IOiUseCaseGuard currentUseCase);
    }
}
