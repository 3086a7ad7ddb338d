/*
 * Shows the office integration's warnings that the user may switch off: a message the user has
 * switched off is not shown again. The switched-off message ids are kept, one per line, in
 * OiOnOffMessages.txt in the user configuration folder of the office integration component
 * (K0000180) that DmsConfigDb names.
 */
using System;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Services
{
    [DmsService(typeof(IOiOnOffMessageService))]
    public sealed class OiOnOffMessageService : IOiOnOffMessageService
    {
        public const string SwitchedOffMessagesFileName = "OiOnOffMessages.txt";

        public void ShowWarningMessage(string messageId, int messageNumber, bool hideSwitch = true)
        {
            if (string.IsNullOrEmpty(messageId))
                throw new ArgumentNullException(nameof(messageId), "NO message-id given!");
            var file = Path.Combine(DmsConfigDb.GetComponentUserConfigPath(DmsComponentId.Oi3.ToString()), SwitchedOffMessagesFileName);
            if (File.Exists(file) && File.ReadAllLines(file).Any(line => string.Equals(line.Trim(), messageId, StringComparison.OrdinalIgnoreCase)))
                return;
            using (var dialog = new OnOffMessageDialog())
            {
                dialog.ShowWarning(messageId, messageNumber, hideSwitch);
                if (dialog.ShouldMessageBeTurnedOff)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, messageId + Environment.NewLine);
                }
            }
        }
    }
}
