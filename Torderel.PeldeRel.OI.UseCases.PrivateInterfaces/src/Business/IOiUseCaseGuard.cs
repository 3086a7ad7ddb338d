/*
 * Disposable guard that reports whether the requested use case may run, which use case is running
 * now, and whether a technical failure occurred.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiUseCaseGuard : IDisposable {
        bool UseCaseAllowedToRun { get; }
        OiApplication RequestedApplication { get; }
        OiUseCase RequestedUseCase { get; }
        OiApplication CurrentRunningApplication { get; }
        OiUseCase CurrentRunningUseCase { get; }
        bool TechnicalFailure { get; }
    }
}
