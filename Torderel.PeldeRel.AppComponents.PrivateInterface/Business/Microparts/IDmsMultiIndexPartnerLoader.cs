/*
 * IDmsMultiIndexPartnerLoader of the app components.
 */
using System.Collections.Generic;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Lists the partner components as plug-in category infos and gives the setup of one partner by
    /// its plug-in reference string.
    /// </summary>
    public interface IDmsMultiIndexPartnerLoader
    {
        IReadOnlyCollection<IPlugInCategoryInfo> GetPartnerComponents();
        IDmsMultiIndexPartnerSetup GetPartnerSetup(string plugInRef);
    }
}
