/*
 * Contract for picking a profile for an Office application, by generic type, by Type or by name.
 * The generic overload constrains TProfile to OiProfileBase, so its result needs no cast.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiProfileSelection {
        TProfile SelectProfile<TProfile>(OiApplication application)
            where TProfile : OiProfileBase;

        OiProfileBase SelectProfile(OiApplication application, Type oiProfileType);

        OiProfileBase SelectProfileByName(string profileName, OiApplication application, Type oiProfileType);
    }
}
