/*
 * Shows an exception of the office integration to the user: as a short message, as a full report,
 * or as a full report with a yes/no question, whose answer it returns.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOiExceptionService
    {
        void ShowSimpleExceptionDialog(Exception exception);

        void ShowFullExceptionDialog(Exception exception);

        OiMessageResult ShowFullExceptionDialog(Exception exception, string yesNoQuestion);
    }
}
