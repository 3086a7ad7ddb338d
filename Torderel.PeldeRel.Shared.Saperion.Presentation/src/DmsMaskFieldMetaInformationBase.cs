/*
 * Gives derived field-information classes two lookups on a mask field: its fixed preset value, and
 * whether it has one. Both go straight to a mask meta-information service, which is resolved from
 * the service provider on first use and kept for the life of the instance.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Basic class for dms mask field related meta information
    /// </summary>
    public abstract class DmsMaskFieldMetaInformationBase
    {
        /// <summary>
        /// Mask meta information service
        /// </summary>
        private IMaskMetaInformationService _maskMetaInformationService;

        /// <summary>
        /// Get default preset value for specific field in mask
        /// </summary>
        /// <param name="mask">Multivalue/mask to analyze</param>
        /// <param name="fieldName">Name of field to analyze</param>
        /// <returns>Default value or <see cref="string.Empty"/></returns>
        public string GetPreset(IMask mask, string fieldName)
        {
            // Subclasses choose the field name, and this returns whatever the service gives back,
            // with no checks or changes of its own.
            return MaskMetaInformationService.GetFixedPresetFromField(mask, fieldName);
        }

        /// <summary>
        /// Analyzes given field to contain <see cref="QuickindexConstants.PresetIndicator"/>-Indicator
        /// </summary>
        /// <param name="mask">Multivalue/mask to analyze</param>
        /// <param name="fieldName">Name of field to analyze</param>
        /// <returns>True if field has fixed preset, otherwise false</returns>
        public bool HasPreset(IMask mask, string fieldName)
        {
            return MaskMetaInformationService.FieldHasFixedPreset(mask, fieldName);
        }

        /// <summary>
        /// Helper property for service resolving
        /// </summary>
        private IMaskMetaInformationService MaskMetaInformationService
        {
            get
            {
                // The ?? assignment caches the first non-null service. A null result is not
                // stored, so the lookup is tried again on the next access.
                return _maskMetaInformationService ?? (_maskMetaInformationService = Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider.GetService<IMaskMetaInformationService>());
            }
        }
    }
}
