/*
 * Carries the flags and names that the use cases keep for a lawyer-context document. CopyFrom
 * copies all three values and throws ArgumentNullException on a null source.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiLawyerData {
        public bool IsLawyerContext { get; set; }

        public string OriginalDocumentName { get; set; }

        public OiMessageResult RemoveConfirmationResult { get; set; }

        public void CopyFrom(OiLawyerData source) {
            if(source == null) {
                throw new ArgumentNullException(nameof(source), "NO source-instance given!");
            }
            IsLawyerContext = source.IsLawyerContext;
            OriginalDocumentName = source.OriginalDocumentName;
            RemoveConfirmationResult = source.RemoveConfirmationResult;
        }
    }
}
