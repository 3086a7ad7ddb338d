/*
 * IDmsMultiIndexPartnerSetup of the app components.
 */

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsMultiIndexPartnerSetup
    {
        IDmsMultiIndexPartnerSetupData Configuration { get; }
    }
}
