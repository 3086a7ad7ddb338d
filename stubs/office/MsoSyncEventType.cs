/*
 * Stand-in for the kinds of a workbook synchronisation event (Microsoft.Office.Core.MsoSyncEventType).
 */
namespace Microsoft.Office.Core
{
    public enum MsoSyncEventType
    {
        msoSyncEventDownloadInitiated = 0,
        msoSyncEventDownloadSucceeded = 1,
        msoSyncEventDownloadFailed = 2,
        msoSyncEventUploadInitiated = 3,
        msoSyncEventUploadSucceeded = 4,
        msoSyncEventUploadFailed = 5,
        msoSyncEventDownloadNoChange = 6,
        msoSyncEventOffline = 7
    }
}
