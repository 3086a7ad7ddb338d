/*
 * Stand-in for the host framework's reason an exception report is sent
 * (Torderel.Framework.Diagnostics.Exceptions.TriggerForSendingExceptionInformation): Result, an
 * exception that ended an operation.
 */
namespace Torderel.Framework.Diagnostics.Exceptions
{
    public enum TriggerForSendingExceptionInformation
    {
        Result
    }
}
