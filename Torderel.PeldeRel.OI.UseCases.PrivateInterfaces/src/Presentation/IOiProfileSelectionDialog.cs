/*
 * Contract for a dialog that returns one profile picked from the given ones.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiProfileSelectionDialog {
        OiProfileBase SelectOiProfile(IEnumerable<OiProfileBase> oiProfiles);
    }
}
