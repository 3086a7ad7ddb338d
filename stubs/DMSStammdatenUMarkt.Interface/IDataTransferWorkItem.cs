/*
 * Stand-in for the company master-data transfer's work item (DMSStammdatenUMarkt.Interface
 * .IDataTransferWorkItem): runs a transfer with the given options and reports its result.
 */
namespace DMSStammdatenUMarkt.Interface
{
    public interface IDataTransferWorkItem
    {
        DataTransferResult RunDataTransfer(DataTransferOptions options);
    }
}
