/*
 * Contract for a warning identified by string id and number; hideSwitch defaults to true.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiOnOffMessageService {
        void ShowWarningMessage(string messageId, int messageNumber, bool hideSwitch = true);
    }
}
