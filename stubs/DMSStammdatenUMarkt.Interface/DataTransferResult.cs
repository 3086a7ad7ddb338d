/*
 * Stand-in for the result of a company master-data transfer (DMSStammdatenUMarkt.Interface
 * .DataTransferResult): its result code.
 */
namespace DMSStammdatenUMarkt.Interface
{
    public class DataTransferResult
    {
        public ResultCode ResultCode { get; set; }
    }
}
