/*
 * Checks a client's data in the master-data system (VGS).
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IVgsManager
    {
        bool IsVgsInstalled { get; }

        bool DapStarted();

        /// <summary>
        /// The int this returns is the kind of result code that VgsSuccessfullyCalled maps to a
        /// VgsStates value and GetResultMessageKey maps to a message key.
        /// </summary>
        int ChangeTaxClient(Guid clientId, Guid documentId, string geometries);

        int ChangeTaxClientLater(Guid clientId, Guid documentId, string geometries);

        VgsStates VgsSuccessfullyCalled(int result);

        string GetResultMessageKey(int result);
    }
}
