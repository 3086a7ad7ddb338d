/*
 * Converts Windows Forms dialog results into office-integration message results through a lookup
 * table. The table is built on first use and kept in a static field for later calls.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="DialogResult"/>.
    /// </summary>
    public static class DialogResultExtensions
    {
        #region Fields

        /// <summary>
        /// Cache for the table, which stays null until DialogResultMappings is first read.
        /// </summary>
        private static IReadOnlyDictionary<DialogResult, OiMessageResult> _dialogResultMappings;

        #endregion

        #region OiDialogResult extensions

        /// <summary>
        /// Maps System.Windows.Forms.DialogResult to Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiMessageResult 
        /// </summary>
        public static OiMessageResult ToOiMessageResult(this DialogResult dialogResult)
        {
            // This is the default for any DialogResult missing from the table. Abort, Retry and
            // Ignore all map to None, e.g. DialogResult.Retry returns OiMessageResult.None.
            var toReturn = OiMessageResult.None;
            if (DialogResultMappings.ContainsKey(dialogResult))
            {
                toReturn = DialogResultMappings[dialogResult];
            }
            return toReturn;
        }

        /// <summary>
        /// Mapping dictionary for easy usage
        /// </summary>
        private static IReadOnlyDictionary<DialogResult, OiMessageResult> DialogResultMappings
        {
            get
            {
                // Builds the table only while the field is null, and afterwards every call reuses
                // the same instance.
                return _dialogResultMappings ?? (_dialogResultMappings = GetDialogResultMappings());
            }
        }

        private static IReadOnlyDictionary<DialogResult, OiMessageResult> GetDialogResultMappings()
        {
            // There are five entries here, and adding a DialogResult to this table is the only way
            // to map it to something other than None.
            return new Dictionary<DialogResult, OiMessageResult>
            {
                [DialogResult.None] = OiMessageResult.None,
                [DialogResult.Yes] = OiMessageResult.Yes,
                [DialogResult.No] = OiMessageResult.No,
                [DialogResult.Cancel] = OiMessageResult.Cancel,
                [DialogResult.OK] = OiMessageResult.Ok
            };
        }

        #endregion
    }
}
