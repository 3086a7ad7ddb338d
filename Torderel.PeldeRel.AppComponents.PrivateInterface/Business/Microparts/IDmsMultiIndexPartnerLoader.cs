/*
 * IDmsMultiIndexPartnerLoader of the app components.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.DataModel.Lifetime;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.MicroKernel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.Interfaces.Recorder;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsMultiIndexPartnerLoader
    {
        IReadOnlyCollection<IPlugInCategoryInfo> GetPartnerComponents();
        IDmsMultiIndexPartnerSetup GetPartnerSetup(string plugInRef);
    }
}
