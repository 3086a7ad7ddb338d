/*
 * IDmsMultiIndexPartnerSetup of the app components.
 */
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Tracing.RealTimeTracing;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsMultiIndexPartnerSetup
    {
        IDmsMultiIndexPartnerSetupData Configuration { get; }
    }
}
