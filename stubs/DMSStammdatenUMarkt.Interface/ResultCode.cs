/*
 * Stand-in for the result codes of a company master-data transfer (DMSStammdatenUMarkt.Interface
 * .ResultCode).
 */
namespace DMSStammdatenUMarkt.Interface
{
    public enum ResultCode
    {
        Ok,
        Error
    }
}
