/*
 * A wait dialog that a long job shows: a line below its status (SubStatusText) and the token with
 * which the user cancels the job.
 */
using System.Threading;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public interface IWaitDialog
    {
        string SubStatusText { get; set; }

        CancellationToken CancellationToken { get; }
    }
}
