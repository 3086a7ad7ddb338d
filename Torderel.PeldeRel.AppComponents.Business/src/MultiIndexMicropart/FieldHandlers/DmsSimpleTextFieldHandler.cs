/*
 * Handles plain text fields of the indexing dialog and validates their values. Each field is its
 * own value group and needs no initial editing data. Validation is chosen in two steps: the
 * field's format type selects a strategy, and for the date format the field's physical name
 * selects a full-date check that is handed to a lazily created DmsFullDateValidator. Any field or
 * value not covered by a strategy is accepted.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    public sealed class DmsSimpleTextFieldHandler : DmsBaseMicropartService, IMultiIndexFieldHandler,
                                                    IMultiIndexFieldValueValidator
    {
        /// <summary>
        /// Created on first use by FullDateValidator from the work item.
        /// </summary>
        private DmsFullDateValidator _fullDateValidator;
        /// <summary>
        /// Strategies keyed by format type; built lazily by ValidationStrategies.
        /// </summary>
        private IReadOnlyDictionary<String, Func<MultiIndexField, String, Boolean>> _validationStrategies;
        /// <summary>
        /// Date checks keyed by physical field name; built lazily by DateValidationStrategies.
        /// </summary>
        private IReadOnlyDictionary<String, Func<MultiIndexField, String, String, Boolean, Boolean>> _dateValidationStrategies;

        #region IMultiIndexFieldHandler Member

        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo,
                                          IReadOnlyDictionary<String, MultiIndexValueField> valueFields)
        {
            // Only the argument is checked; editingInfo is left unchanged, so no pick list or
            // display member is set for text fields.
            if (editingInfo == null)
            {
                throw new ArgumentNullException("editingInfo", "NO editing-info given!");
            }
        }

        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField,
                                                            IReadOnlyDictionary<String, MultiIndexValueField>
                                                                valueFields)
        {
            // Rejects a null field or an empty physical name before the recording scope opens.
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup result;

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Diagnostics,
                OpCodes.MultiIndexDialog.FieldHandlersModule.SimpleTextGetValueFieldGroup,
                currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                // The group holds only the current field.
                result = new MultiIndexValueFieldGroup
                {
                    ValueFields = new List<MultiIndexValueField>
                                  {
                                      currentField
                                  }
                };
            }

            return result;
        }

        #endregion

        #region IMultiIndexFieldValueValidator-Members

        public Boolean ValidateValueForField(MultiIndexField field, String fieldValue)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given");
            }

            Boolean result;

            // Lookup uses the dictionary's default, case-sensitive string comparison, and a null
            // FormatType makes ContainsKey throw ArgumentNullException. Any format type without a
            // strategy, for example a plain text type, is accepted.
            if (ValidationStrategies.ContainsKey(field.FormatType))
            {
                // The strategy gets the field and the raw value; for CommonDate that is
                // ValidateCommonDateField.
                result = ValidationStrategies[field.FormatType].Invoke(field, fieldValue);
            }
            else
            {
                result = true;
            }

            return result;
        }

        #endregion

        private IReadOnlyDictionary<String, Func<MultiIndexField, String, Boolean>> ValidationStrategies
        {
            get
            {
                // Only the CommonDate format type has a strategy, so only fields of that type are
                // checked at all.
                if (_validationStrategies == null)
                {
                    _validationStrategies = new Dictionary<String, Func<MultiIndexField, String, Boolean>>
                                            {
                                                {
                                                    "CommonDate",
                                                    ValidateCommonDateField
                                                }
                                            };
                }

                return _validationStrategies;
            }
        }

        private IReadOnlyDictionary<String, Func<MultiIndexField, String, String, Boolean, Boolean>> DateValidationStrategies
        {
            get
            {
                // Each listed physical name maps to the same full-date check; names are matched
                // case-sensitively, so a field whose name differs only in case is not checked.
                if (_dateValidationStrategies == null)
                {
                    _dateValidationStrategies = new Dictionary<String, Func<MultiIndexField, String, String, Boolean, Boolean>>
                                                {
                                                    {
                                                        "RE_DATUM",
                                                        ValidateFullDateValue
                                                    },
                                                    {
                                                        "VERTRAGS_BEGINN",
                                                        ValidateFullDateValue
                                                    },
                                                    {
                                                        "VERTRAGS_ENDE",
                                                        ValidateFullDateValue
                                                    },
                                                    {
                                                        "BELEG_DATUM",
                                                        ValidateFullDateValue
                                                    },
                                                    {
                                                        "KOST_DATUM",
                                                        ValidateFullDateValue
                                                    }
                                                };
                }

                return _dateValidationStrategies;
            }
        }

        private DmsFullDateValidator FullDateValidator
        {
            get
            {
                if (_fullDateValidator == null)
                {
                    // The validator is built with this service's work item and then reused for
                    // every later check.
                    _fullDateValidator = new DmsFullDateValidator(WorkItem);
                }

                return _fullDateValidator;
            }
        }

        private void GuardCurrentField(MultiIndexValueField currentField)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }

            // A null current field and an empty physical name are reported with different
            // exception types.
            if (String.IsNullOrEmpty(currentField.PhysicalName))
            {
                throw new ArgumentException("NO physical-name for field!");
            }
        }

        private Boolean ValidateCommonDateField(MultiIndexField field, String fieldValue)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            Boolean result;

            // A null or empty value is always valid, so leaving a date field blank never fails
            // here.
            if (!String.IsNullOrEmpty(fieldValue))
            {
                if (DateValidationStrategies.ContainsKey(field.PhysicalName))
                {
                    // The display name is passed as the name used by the date check, and inFuture
                    // is always false on this path.
                    result = DateValidationStrategies[field.PhysicalName].Invoke(field, fieldValue, field.DisplayName, false);
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        private Boolean ValidateFullDateValue(MultiIndexField field, String fieldValue, String dateFieldName, Boolean inFuture = false)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            // A null or empty display name falls back to the fixed name Datum; the result comes
            // straight from the full-date validator.
            return FullDateValidator.ValidateFieldValue(field, fieldValue, !String.IsNullOrEmpty(dateFieldName) ? dateFieldName : "Datum", inFuture);
        }
    }
}
