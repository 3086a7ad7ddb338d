/*
 * The outcome of a master-data transfer step, from best to worst: Nothing (no result, no change),
 * Success, Warning (done, with warnings or single records left out), Error (the step failed) and
 * Abort (cancelled by the user). The parts name these outcomes under several spellings.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public enum ResultCode
    {
        Nothing = 0,
        NotApplicable = Nothing,

        Success = 1,
        Successful = Success,
        Successfull = Success,
        SuccessWithoutErrors = Success,
        KeinFehler = Success,
        NoErrors = Success,
        Ok = Success,
        ImportSucceeded = Success,

        Warning = 2,
        SuccessWithError = Warning,
        SuccessArchiveRelated = Warning,
        CorrectErrors = Warning,

        Error = 3,
        ErrorWithLog = Error,
        Exception = Error,

        Abort = 4,
        Aborted = Abort,
        Cancel = Abort,
        Canceled = Abort,
        CanceledByUser = Abort,
        Cancellation = Abort,
        UserCancelled = Abort,
        WorkAborted = Abort,
        InterruptedTransfer = Abort
    }
}
