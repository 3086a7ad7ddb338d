/*
 * Shows the office integration's messages to the user in message boxes titled with the
 * integration's name: warnings, errors and questions (OK/Cancel, Yes/No, Yes/No/Cancel), whose
 * answer it returns.
 */
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Services
{
    [DmsService(typeof(IOiUiMessageService))]
    public sealed class OiUiMessageService : IOiUiMessageService
    {
        public void ShowWarningMessage(string message)
        {
            MessageBox.Show(message, OiUiGlobals.Messages.OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, OiUiGlobals.Messages.OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public OiMessageResult ShowQuestionMessage(string message)
        {
            return MessageBox.Show(message, OiUiGlobals.Messages.OiTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question).ToOiMessageResult();
        }

        public OiMessageResult ShowYesNoQuestionMessage(string message)
        {
            return MessageBox.Show(message, OiUiGlobals.Messages.OiTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToOiMessageResult();
        }

        public OiMessageResult ShowYesNoCancelQuestionMessage(string message)
        {
            return MessageBox.Show(message, OiUiGlobals.Messages.OiTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question).ToOiMessageResult();
        }
    }
}
