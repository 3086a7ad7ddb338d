/*
 * IGuidAssignManager of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Decides whether GUIDs need to be assigned, checks whether assignment is allowed and runs it;
    /// the check and the run each give a TransferResult, and throwException defaults to false.
    /// </summary>
    public interface IGuidAssignManager
    {
        bool CheckNeedsGuidAssignment();
        TransferResult CheckGuidAssignmentAllowed(bool throwException = false);
        TransferResult ExecuteAssignGuid(IWaitDialog waitingDialog);
    }
}
