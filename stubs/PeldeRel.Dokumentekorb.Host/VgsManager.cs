/*
 * Stand-in for the check of a client's data in the master-data system (VGS, IVgsManager): the
 * system is not installed here, so it is not offered, not started, and no check succeeds.
 */
using System;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(IVgsManager))]
    public class VgsManager : IVgsManager
    {
        public bool IsVgsInstalled => false;

        public bool DapStarted()
        {
            return false;
        }

        public int ChangeTaxClient(Guid clientId, Guid documentId, string geometries)
        {
            return -1;
        }

        public int ChangeTaxClientLater(Guid clientId, Guid documentId, string geometries)
        {
            return -1;
        }

        public VgsStates VgsSuccessfullyCalled(int result)
        {
            return VgsStates.NotCalled;
        }

        public string GetResultMessageKey(int result)
        {
            return "DKO10024";
        }
    }
}
