/*
 * Kinds of failure reported: CheckedOut, Locked, Acl, or UserCanceled. The reports name the
 * access-list failure also ACL and AccessList, the cancel also UserCancel, Canceled and Cancel.
 */
namespace PeldeRel.Configuration.Interface.Business
{
    public enum ErrorType
    {
        CheckedOut,
        Locked,
        Acl,
        UserCanceled,
        ACL = Acl,
        AccessList = Acl,
        UserCancel = UserCanceled,
        Canceled = UserCanceled,
        Cancel = UserCanceled
    }
}
