/*
 * An application adapter that is told the send mode the user chose on the ribbon (Outlook).
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeOutlookSendModeSupporter
    {
        void SetCurrentSendMode(OutlookSendMode sendMode);
    }
}
