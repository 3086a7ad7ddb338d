/*
 * Answers whether a mask field has a fixed preset, and what that preset is, using the mask
 * description returned by the serializer service. GetFixedPresetFromField gets the description for
 * the mask, finds the field by exact name and returns its default preset. It returns an empty
 * string when the mask, description, field or preset is missing. FieldHasFixedPreset only tests
 * that result for emptiness. The serializer is fetched on first use and kept, and errors are
 * recorded and rethrown rather than turned into an empty result.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Serializes mask-layout, -content, -structure into a simple object 
    /// and provides methods for fast access on mask content.
    /// </summary>
    [DmsServiceAttribute(typeof(IMaskMetaInformationService))]
    public class MaskMetaInformationService :
        IMaskMetaInformationService
    {
        /// <summary>
        /// Holds the serializer service instance
        /// </summary>
        private IDmsMaskSerializerService _serializerService;

        /// <summary>
        /// Checks if a field has a preset
        /// </summary>
        /// <param name="nativeMask">
        /// The mask-name
        /// </param>
        /// <param name="fieldName">
        /// The field-name
        /// </param>
        /// <returns></returns>
        public bool FieldHasFixedPreset(IMask nativeMask, string fieldName)
        {
            // A null mask counts as having no preset and returns before any scope is recorded.
            if (nativeMask == null)
                return false;

            bool hasPreset;

            using (IRecorderScope scope =
                DmsRecorder.RecordScope(
                    Reasons.MethodEnd,
                    OpCodes.SaperionMaskSerialization.GetFixedPresetFromField,
                    "{0} | {1}",
                    nativeMask.Name,
                    fieldName))
            {
                scope.RecordInformation("Calling 'GetFixedPreset'-Method");

                // Any non-empty preset counts: a DefaultPreset of 001 gives true, while null or
                // empty gives false. Exceptions from the lookup propagate to the caller.
                hasPreset = !(string.IsNullOrEmpty(
                    GetFixedPresetFromField(nativeMask, fieldName)));

                scope.RecordInformation("Field {0} has a preset: {1}",
                    fieldName, hasPreset);

                scope.SetScopeReturnValue(hasPreset);
            }

            return hasPreset;
        }

        /// <summary>
        /// Gets the preset for a specific field from a mask.
        /// </summary>
        /// <param name="nativeMask">Reference to the mask.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        /// The typical string that contains "leading zeros", i.e. "001" for mandant.
        /// </returns>
        /// <remarks>If not preset, empty string is returned.</remarks>
        public string GetFixedPresetFromField(IMask nativeMask, string fieldName)
        {
            // Holds the result and stays empty unless a matching field with a non-empty preset is
            // found.
            string mandant = string.Empty;

            if (nativeMask == null)
                return string.Empty;

            string maskName = nativeMask.Name;

            using (IRecorderScope scope =
                DmsRecorder.RecordScope(
                    Reasons.MethodEnd,
                    OpCodes.SaperionMaskSerialization.GetFixedPresetFromField,
                    "{0} | {1}",
                    maskName,
                    fieldName))
            {
                try
                {
                    scope.RecordInformation("Trying to read cache for mask {0}",
                        maskName);

                    // The description is requested from the serializer again on every call.
                    PeldeRelMaskModel maskInformation = ReadFromCache(nativeMask);

                    if (maskInformation != null)
                    {
                        scope.RecordInformation(
                            "Trying to read get field {0} from serialized object",
                            fieldName);

                        // Takes the first field whose name equals fieldName under ==, which for
                        // strings is ordinal and case-sensitive, so a name with different casing
                        // finds nothing.
                        var field = maskInformation.FieldCollection.Fields
                            .Find(f => f.FieldName == fieldName);

                        // A field whose preset is empty is treated the same as a missing field.
                        if (field != null && !(string.IsNullOrEmpty(field.DefaultPreset)))
                        {
                            mandant = field.DefaultPreset;
                            scope.RecordInformation("Preset for field {0} is {1}",
                                fieldName, mandant);
                        }
                        else
                        {
                            scope.RecordInformation(
                                "No information found for field {0}",
                                fieldName);
                        }
                    }
                    else
                    {
                        scope.RecordInformation("No information found for mask {0}",
                            maskName);
                    }
                }
                catch (Exception exc)
                {
                    // A serializer failure is recorded once in ReadFromCache and again here, then
                    // rethrown unchanged.
                    DmsRecorder.RecordError(
                        OpCodes.SaperionMaskSerialization.GetFixedPresetFromField, exc);
                    throw;
                }

                scope.SetScopeReturnValue(mandant);
            }

            return mandant;
        }

        /// <summary>
        /// Serializes a mask.
        /// </summary>
        /// <param name="maskName">The mask name.</param>
        /// <returns>
        /// The PeldeRelMaskModel of this mask from the cache.
        /// </returns>
        private PeldeRelMaskModel ReadFromCache(IMask maskName)
        {
            // Passes the mask to SerializeMaskInformation; the only thing added is recording an
            // error before rethrowing it.
            try
            {
                return SerializerService.SerializeMaskInformation(maskName);
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(
                    OpCodes.SaperionMaskSerialization.ReadFromCache, exc);
                throw;
            }
        }

        /// <summary>
        /// Gets the mask serializer object
        /// </summary>
        private IDmsMaskSerializerService SerializerService
        {
            get
            {
                // A null lookup result is not kept, so the next access asks the provider again.
                return _serializerService ??
                       (_serializerService =
                        DmsServiceProvider
                            .GetService<IDmsMaskSerializerService>());
            }
        }
    }
}
