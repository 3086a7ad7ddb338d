/*
 * Gives the profiles of the office integration: those of a type (or derived from it) for an
 * application that the given user may use.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices
{
    public interface IOiProfileService
    {
        IEnumerable<OiProfileBase> GetApplicationProfiles(OiApplication application, Type oiProfileType, string userName);
    }
}
