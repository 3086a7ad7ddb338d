/*
 * Combinable flags; for example, RepeatUseCase | TerminateOfficeApp has the value 3.
 */
using System;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions {
    [Flags]
    public enum ActionRecommendations {
        None = 0,
        RepeatUseCase = 0x001,
        TerminateOfficeApp = 0x002,
        TerminateAllOfficeApps = 0x004,
        FurtherAnalisysIsNeccessary = 0x008,
        Report = 0x010,
        OpenSupport = 0x020
    }
}
