/*
 * Kinds of failure reported: CheckedOut, Locked, Acl, or UserCanceled.
 */
namespace PeldeRel.Configuration.Interface.Business
{
    public enum ErrorType
    {
        CheckedOut,
        Locked,
        Acl,
        UserCanceled
    }
}
