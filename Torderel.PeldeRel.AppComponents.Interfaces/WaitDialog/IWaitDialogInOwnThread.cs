/*
 * A wait dialog that runs in a thread of its own, so that it answers while the job runs in the
 * calling thread; Close ends it.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog
{
    public interface IWaitDialogInOwnThread : IWaitDialog
    {
        void Close();
    }
}
