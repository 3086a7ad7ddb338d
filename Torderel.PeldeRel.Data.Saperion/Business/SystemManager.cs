/*
 * The system manager (see ISystemManager): the folders come from the configuration database
 * (DmsConfigDb).
 */
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Business
{
    [Service(typeof(ISystemManager))]
    public class SystemManager : ISystemManager
    {
        public string GetK0005161KonfigPath => DmsConfigDb.GetComponentConfigPath("K0005161");
    }
}
