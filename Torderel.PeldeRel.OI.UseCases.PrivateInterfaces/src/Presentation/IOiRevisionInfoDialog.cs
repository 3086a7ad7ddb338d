/*
 * Disposable contract for a revision dialog that shows an OiRevisionInfo, returns the user's
 * OiMessageResult and hands back the edited info.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiRevisionInfoDialog : IDisposable {
        OiMessageResult ShowRevisionInfoDialog(OiRevisionInfo revisionInfo);
        OiRevisionInfo GetRevisionInfo();
    }
}
