/*
 * Binds the base preset lookups to the responsible-employee name field, so callers pass only the
 * mask to get that field's fixed preset or to learn whether one exists. The DmsService attribute
 * registers the class under its interface.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Implementation related meta information about responsible employee name-field meta information
    /// </summary>
    [DmsService(typeof(IResponsibleEmployeeFieldMetaInformation))]
    public class ResponsibleEmployeeFieldMetaInformation : DmsMaskFieldMetaInformationBase, IResponsibleEmployeeFieldMetaInformation
    {
        /// <summary>
        /// Get default preset value for responsible employee field <see cref="MaskConstants.FieldNames.ResponsibleEmployee.Name"/> in mask
        /// </summary>
        /// <param name="nativeMask">Multivalue/mask to analyze</param>
        /// <returns>Default value or <see cref="string.Empty"/></returns>
        public string ResponsibleEmployeePreset(IMask nativeMask)
        {
            // The field name comes from MaskConstants, so both methods always query the same field
            // and only the mask varies between calls.
            return GetPreset(nativeMask, MaskConstants.FieldNames.ResponsibleEmployee.Name);
        }

        /// <summary>
        /// Analyzes responsible employee from <see cref="MaskConstants.FieldNames.ResponsibleEmployee.Name"/> field to contain <see cref="QuickindexConstants.PresetIndicator"/>-Indicator
        /// </summary>
        /// <param name="nativeMask">Multivalue/mask to analyze</param>
        /// <returns>True if field has fixed preset, otherwise false</returns>
        public bool ResponsibleEmployeeHasPreset(IMask nativeMask)
        {
            // This answers for the same field as ResponsibleEmployeePreset. The two calls are
            // independent, and either may be made first.
            return HasPreset(nativeMask, MaskConstants.FieldNames.ResponsibleEmployee.Name);
        }
    }
}
