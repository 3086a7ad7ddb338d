/*
 * Builds the editing group for a follow-up date and its yes/no flag, and keeps the two values in
 * step whenever either one is edited. GetValueFieldGroup creates a group that holds only the
 * current field and names it from a static mapping. AddDependentFieldsToGroup then looks up an
 * action by the field's physical name; both fields lead to AddDependentFieldsForReminder. That
 * method finds the partner field in valueFields, adjusts one value from the other, may ask the
 * user a question, and appends the partner to the group. ValidateValueForField passes only the
 * date field to a full-date validator, which is created when first needed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators;
using Torderel.Framework.Messages;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// Field Handler für Datumseingabe in Verbindung mit Ankreuzen
    /// </summary>
    public sealed class DmsDateAndCheckFieldFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler, IMultiIndexFieldValueValidator
    {
        /// <summary>
        /// These two strings are the only flag values this handler writes, and the comparisons
        /// below match them exactly, including case.
        /// </summary>
        private const string NotCheckedValue = "Nein";
        private const string CheckedValue = "Ja";

        /// <summary>
        /// Static, so one mapping is shared by every handler instance; it is built on first access
        /// and not rebuilt afterwards.
        /// </summary>
        private static IReadOnlyDictionary<string, string> _fieldToGroupNameMapping;

        /// <summary>
        /// Both paired fields map to the same group name, so editing either field yields the same
        /// group; a name missing from the mapping gets a placeholder in
        /// SetGroupNameFromCurrentField.
        /// </summary>
        private static IReadOnlyDictionary<string, string> FieldToGroupNameMapping
        {
            get
            {
                if (_fieldToGroupNameMapping == null)
                {
                    _fieldToGroupNameMapping = new Dictionary<string, string>
                    {
                        { "WV_DATUM", "Wiedervorlage" },
                        { "WV_CHECK", "Wiedervorlage" }
                    };
                }
                return _fieldToGroupNameMapping;
            }
        }

        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            using (IRecorderScope recordScope = DmsRecorder.RecordScope(Reasons.MultipurposeMYI, FieldHandlersModule.DateAndCheckFieldGetInitialEditingInfo, editingInfo.Field.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                // A list of values is prepared only when the field defines a value list; otherwise
                // editingInfo keeps its incoming list and ListSet flag.
                if (!String.IsNullOrEmpty(editingInfo.Field.ValueList))
                {
                    MakeListOfValuesFromValueList(editingInfo.ListOfValues, editingInfo.Field.ValueList);
                    editingInfo.ListSet = true;
                    recordScope.RecordInformation(@"list from value-list!");
                }
            }
        }

        /// <summary>
        /// Returns a group whose first field is always currentField, followed by a partner field
        /// when AddDependentFieldsForReminder finds one. A null group is logged and then raised as
        /// a business exception.
        /// </summary>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup result;

            using (IRecorderScope recordScope = DmsRecorder.RecordScope(Reasons.MultipurposeMYI, FieldHandlersModule.DateAndCheckFieldGetValueFieldGroup, currentField.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                result = MakeResultValueFieldGroupFromCurrentField(currentField);
                recordScope.RecordInformation(result != null ? @"group OK" : @"group <null>");
                if (result != null)
                {
                    // Dependent fields are added only after the group exists, because the action
                    // takes the group's first field as its starting point.
                    AddDependentFieldsToGroup(result, valueFields);
                }
                else
                {
                    string errorDescription = String.Format(CultureInfo.CurrentCulture, "value-field-group is <null> for {0}", currentField.PhysicalName);
                    DmsRecorder.RecordError(Reasons.MultipurposeYlj, FieldHandlersModule.DateAndCheckFieldGetValueFieldGroup, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", errorDescription);
                    throw new DmsAppComponentsBusinessException(errorDescription);
                }
            }

            return result;
        }

        /// <summary>
        /// Only a field named WV_DATUM, matched regardless of case, is passed to the full-date
        /// validator; for any other field the result stays false. A null field throws before any
        /// check is made.
        /// </summary>
        public bool ValidateValueForField(MultiIndexField field, string fieldValue)
        {
            var isValid = false;
            if (field == null)
            {
                throw new ArgumentNullException(nameof(field), @"NO field given");
            }
            if (String.Equals(field.PhysicalName, "WV_DATUM", StringComparison.OrdinalIgnoreCase))
            {
                isValid = FullDateValidator.ValidateFieldValue(field, fieldValue, field.DisplayName, true);
            }
            return isValid;
        }

        /// <summary>
        /// Built per instance rather than statically, because the delegates are bound to this
        /// instance's AddDependentFieldsForReminder.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> _dependentFieldsAction;

        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> DependentFieldsAction
        {
            get
            {
                if (_dependentFieldsAction == null)
                {
                    _dependentFieldsAction = new Dictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
                    {
                        { "WV_DATUM", AddDependentFieldsForReminder },
                        { "WV_CHECK", AddDependentFieldsForReminder }
                    };
                }
                return _dependentFieldsAction;
            }
        }

        /// <summary>
        /// Created once from this handler's WorkItem on first validation and then reused for later
        /// calls.
        /// </summary>
        private DmsFullDateValidator _fullDateValidator;

        private DmsFullDateValidator FullDateValidator
        {
            get
            {
                if (_fullDateValidator == null)
                {
                    _fullDateValidator = new DmsFullDateValidator(this.WorkItem);
                }
                return _fullDateValidator;
            }
        }

        /// <summary>
        /// The group starts with exactly one field, currentField, which AddDependentFieldsToGroup
        /// later reads back with First().
        /// </summary>
        private MultiIndexValueFieldGroup MakeResultValueFieldGroupFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup result;

            using (IRecorderScope recordScope = DmsRecorder.RecordScope(Reasons.MultipurposeMYI, FieldHandlersModule.DateAndCheckFieldMakeResultValueFieldGroupFromCurrentField, currentField.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                result = new MultiIndexValueFieldGroup
                {
                    GroupName = SetGroupNameFromCurrentField(currentField),
                    ValueFields = new List<MultiIndexValueField> {currentField}
                };
            }
            return result;
        }

        /// <summary>
        /// Lookup uses the dictionary's default case-sensitive comparer; for example, "WV_CHECK"
        /// gives "Wiedervorlage", while "wv_check" or any other name gives the placeholder text.
        /// </summary>
        private string SetGroupNameFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);
            string result;
            if (FieldToGroupNameMapping.ContainsKey(currentField.PhysicalName))
            {
                result = FieldToGroupNameMapping[currentField.PhysicalName];
            }
            else
            {
                result = "<keine Angabe>";
            }
            return result;
        }

        private void AddDependentFieldsToGroup(MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            if (resultGroup == null)
            {
                throw new ArgumentNullException(nameof(resultGroup), @"NO result-group given!");
            }

            using (IRecorderScope recordScope = DmsRecorder.RecordScope(Reasons.MultipurposeMYI, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsToGroup, null, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                // First() would throw on an empty list, but every group built by
                // MakeResultValueFieldGroupFromCurrentField already holds the current field.
                var valueField = resultGroup.ValueFields.First();
                if (valueField == null)
                {
                    DmsRecorder.RecordError(Reasons.MultipurposeYlj, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsToGroup, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", "current field is <null>!");
                    throw new DmsAppComponentsBusinessException("current field is <null>!");
                }

                // A field with no registered action is only logged, and the group keeps its single
                // field.
                if (DependentFieldsAction.ContainsKey(valueField.PhysicalName))
                {
                    var action = DependentFieldsAction[valueField.PhysicalName];
                    action(valueField, resultGroup, valueFields);
                }
                else
                {
                    recordScope.RecordInformation(@"dependent-action NOT found for {0}", valueField.PhysicalName);
                }
            }
        }

        /// <summary>
        /// Pairs the date and flag fields. Editing the date sets the flag from it. Editing the flag
        /// may clear the date or ask the user for one. In both cases the partner field is appended
        /// to the group.
        /// </summary>
        private void AddDependentFieldsForReminder(MultiIndexValueField currentField, MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);
            if (resultGroup == null)
            {
                throw new ArgumentNullException("resultGroup", "NO result-group given!");
            }
            // The cast requires a collection that supports Add; the List built in
            // MakeResultValueFieldGroupFromCurrentField meets this. Any other sequence type throws
            // here.
            var groupFields = resultGroup.ValueFields as ICollection<MultiIndexValueField>;
            if (groupFields == null)
            {
                throw new ArgumentException("value-fields-collection NOT modifiable");
            }

            MultiIndexValueField dependentField;

            // When the date is edited, the flag follows it: an empty or null date gives
            // NotCheckedValue, and any text gives CheckedValue. Value and ValueObject are both set
            // so the two stay in agreement.
            if (String.Equals(currentField.PhysicalName, "WV_DATUM", StringComparison.Ordinal))
            {
                dependentField = GetDependentField("WV_CHECK", valueFields);
                if (dependentField != null)
                {
                    if (string.IsNullOrEmpty(currentField.Value))
                    {
                        dependentField.Value = NotCheckedValue;
                        dependentField.ValueObject = NotCheckedValue;
                    }
                    else
                    {
                        dependentField.Value = CheckedValue;
                        dependentField.ValueObject = CheckedValue;
                    }

                    // The partner is appended after the current field, so the group order is date
                    // first, then flag.
                    groupFields.Add(dependentField);
                }
                else
                {
                    // A missing partner only produces a warning; the group is returned with the
                    // current field alone and no exception is thrown.
                    DmsRecorder.RecordWarning(Reasons.MultipurposeMYI, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsForReminder, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", @"NO WV_CHECK field!");
                }
            }
            else if (String.Equals(currentField.PhysicalName, "WV_CHECK", StringComparison.Ordinal))
            {
                dependentField = GetDependentField("WV_DATUM", valueFields);
                if (dependentField != null)
                {
                    // Value is rebuilt from ValueObject first, so the comparisons below work on
                    // the flag as just edited.
                    currentField.Value = GetValueFromValueObject(currentField);
                    if (String.Equals(currentField.Value, NotCheckedValue))
                    {
                        // Unchecking clears the date's Value and ValueObject, so an unchecked flag
                        // is never left paired with a date.
                        dependentField.Value = null;
                        dependentField.ValueObject = null;
                    }
                    else if (String.Equals(currentField.Value, CheckedValue) && String.IsNullOrEmpty(dependentField.Value))
                    {
                        // Reached only when the flag is checked and the date is empty. YES makes
                        // the date the next field to edit. NO reverts the flag to NotCheckedValue
                        // in both Value and ValueObject. Any other result leaves the flag checked
                        // with an empty date. A checked flag that already has a date changes
                        // nothing.
                        var messageResult = MessageManager.Show<MessageResult>("DMS89501");
                        if (messageResult == MessageResult.YES)
                        {
                            resultGroup.MustEditNext = dependentField;
                        }
                        else if (messageResult == MessageResult.NO)
                        {
                            currentField.Value = NotCheckedValue;
                            currentField.ValueObject = NotCheckedValue;
                        }
                    }

                    // The date field is added whichever branch ran, including after the flag was
                    // reverted, so the group always carries both fields once the partner exists.
                    groupFields.Add(dependentField);
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.MultipurposeMYI, FieldHandlersModule.DateAndCheckFieldAddDependentFieldsForReminder, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", @"NO WV_DATUM field!");
                }
            }
        }
    }
}
