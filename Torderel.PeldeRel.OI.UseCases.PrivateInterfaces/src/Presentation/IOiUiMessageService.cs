/*
 * Contract for showing warning, error and question messages. The question variants return the
 * user's answer as an OiMessageResult, and the warning and error variants return nothing.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public interface IOiUiMessageService {
        void ShowWarningMessage(string message);

        void ShowErrorMessage(string message);

        OiMessageResult ShowQuestionMessage(string message);

        OiMessageResult ShowYesNoQuestionMessage(string message);

        OiMessageResult ShowYesNoCancelQuestionMessage(string message);
    }
}
