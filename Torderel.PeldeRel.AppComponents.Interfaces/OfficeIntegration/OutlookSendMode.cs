/*
 * What happens to a mail the user sends from Outlook: only sent, or sent and archived (with or
 * without asking first). Undefined stands for None, and the archiving modes of the adapter
 * (archive the sent mail as DMS document) stand for SendAndArchive and SendAndArchiveAskMe.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OutlookSendMode
    {
        None = 0,
        Undefined = None,
        SendOnly = 1,
        SendAndArchive = 2,
        ArchiveAndAddToDocument = SendAndArchive,
        SendOnlyAskMe = 3,
        SendAndArchiveAskMe = 4,
        AddToDocument = SendAndArchiveAskMe
    }
}
