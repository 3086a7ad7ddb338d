/*
 * Fills the employee pick list of an indexing dialog and pairs the staff-number and staff-name
 * fields. GetInitialEditingInfo adds an Employee table with Nummer and Name columns to the editing
 * info's data set. It fills one row per employee, read through a lazily created data access, and
 * names the column the list displays for the field. GetValueFieldGroup builds a group holding the
 * current field and names it from a fixed map. It then finds the partner field by physical name,
 * copies the matching column of the picked row into it and adds it to the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;

using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog.FieldHandlersModule;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    public sealed class DmsEmployeeFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region members
        /// <summary>
        /// Table and column names of the pick list; the dependent-field actions read the picked row
        /// back by the same column names, so renaming one here changes both sides.
        /// </summary>
        private const string EmployeeTable                                    = "Employee";
        private const string NumberColumn                                     = "Nummer";
        private const string NameColumn                                       = "Name";

        /// <summary>
        /// Physical field names this handler answers for; every lazily built map below is keyed
        /// only by these two, so any other name misses them.
        /// </summary>
        private const string EmployeeNumber                                   = "PERSONAL_NR";
        private const string EmployeeName                                     = "PERSONAL_NAME";

        /// <summary>
        /// Created on first use by DataAccessEmployee and then reused for the life of the handler
        /// instance.
        /// </summary>
        private IDmsDataModelAccess<IEmployee> _dataAccessEmployee;
        private Dictionary<string, string>     _fieldToGroupNameMapping;
        private Dictionary<string, string>     _physicalNameToColumnNameMapping;
        /// <summary>
        /// Maps each physical name to the action that fills and adds the partner field; built once
        /// by DependentFieldsAction and cached.
        /// </summary>
        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> _dependentFieldsAction;
        #endregion

        #region methods
        public void GetInitialEditingInfo
        (MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // The guard comes first because the very next statement already reads
            // editingInfo.Field.PhysicalName.
            GuardEditingInfo(editingInfo);
            using (var recordScope = DmsRecorder.RecordScope ( Reasons.Module, OpCodes.DateAndCheckFieldGetInitialEditingInfo,
                                                               editingInfo.Field.PhysicalName, TraceCategory.Microparts, this))
            {
                // The table and its columns must exist before FillEmployeeData writes rows by
                // column name; calling this twice on one editing info adds a second table named
                // Employee, which DataSet rejects with a DuplicateNameException.
                InitializeEmployeeTable(editingInfo);
                FillEmployeeData (editingInfo);
                editingInfo.ListSet      = true;
                // A physical name outside the map makes this indexer throw KeyNotFoundException;
                // for example PERSONAL_NAME selects the Name column, so the list shows names while
                // each row still carries its number.
                editingInfo.DisplayMember = PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];
                recordScope.RecordInformation("list from data-access employee!");
            }
        }

        public MultiIndexValueFieldGroup GetValueFieldGroup
        (MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);
            MultiIndexValueFieldGroup result;

            using ( var scope = DmsRecorder.RecordScope ( Reasons.Module, OpCodes.EmployeeFieldGetValueFieldGroup,
                                                          currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                // The built group always starts with currentField as its only entry, which
                // AddDependentFieldsToGroup relies on when it takes the first field.
                result = ResultValueFieldGroupFromCurrentField(currentField);
                if (null != result)
                    AddDependentFieldsToGroup(result, valueFields);
                else
                {
                    var errorText = string.Format(CultureInfo.CurrentCulture, "value-field-group is <null> for {0}", currentField.PhysicalName);
                    DmsRecorder.RecordError( Reasons.Error, OpCodes.EmployeeFieldGetValueFieldGroup, TraceCategory.Microparts, errorText);
                    throw new DmsAppComponentsBusinessException(errorText);
                }
            }

            return result;
        }
        #endregion

        #region helpers
        #region get initial editing info
        private static void InitializeEmployeeTable(MultiIndexFieldEditingInfo editingInfo)
        {
            // Columns are added to Tables[0], so this assumes ListOfValues held no tables before;
            // columns added by name alone get the string data type.
            editingInfo.ListOfValues.Tables.Add ( DmsEmployeeFieldHandler.EmployeeTable );
            editingInfo.ListOfValues.Tables[0].Columns.Add ( DmsEmployeeFieldHandler.NumberColumn );
            editingInfo.ListOfValues.Tables[0].Columns.Add ( DmsEmployeeFieldHandler.NameColumn );
        }

        private void FillEmployeeData(MultiIndexFieldEditingInfo editingInfo)
        {
            // Employees calls Read each time it is evaluated, so every call reloads the full list;
            // an empty result leaves the table with columns and no rows.
            foreach (var emp in this.Employees)
            {
                var dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                dataRow[DmsEmployeeFieldHandler.NumberColumn] = emp.Number;
                dataRow[DmsEmployeeFieldHandler.NameColumn]   = emp.Name;

                editingInfo.ListOfValues.Tables[0].Rows.Add ( dataRow );
            }
        }
        #endregion

        #region get value field group
        private IDmsDataModelAccess<IEmployee> DataAccessEmployee
        {
            get 
            {
                if (null == _dataAccessEmployee)
                {
                    // Resolved from the work item's service collection only when no access has
                    // been cached yet.
                    var access = WorkItem.Services.Get<IDmsDataModelAccessService>();
                    // The cast of null selects the dictionary-taking overload of AsDataModelAccess
                    // and passes null as that argument.
                    _dataAccessEmployee = access.AsDataModelAccess<IEmployee>((IDictionary<string, string>)null);
                }
                return _dataAccessEmployee; 
            }
        }

        private IEnumerable<IEmployee> Employees
        {
            get { return this.DataAccessEmployee.Read(); }
        }

        private IReadOnlyDictionary<string, string> FieldToGroupNameMapping
        {
            get
            {
                // Both employee fields map to one heading, so picking either one puts the pair
                // under the same group name.
                return _fieldToGroupNameMapping ??
                      (_fieldToGroupNameMapping = new Dictionary<string, string> ()
                                                {
                                                 { DmsEmployeeFieldHandler.EmployeeNumber,  "Arbeitnehmer" },
                                                 { DmsEmployeeFieldHandler.EmployeeName,    "Arbeitnehmer" },
                                                });
            }
        }

        private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping
        {
            get
            {
                return _physicalNameToColumnNameMapping ??
                      (_physicalNameToColumnNameMapping = new Dictionary<string, string> ()
                                                {
                                                 { DmsEmployeeFieldHandler.EmployeeNumber, DmsEmployeeFieldHandler.NumberColumn },
                                                 { DmsEmployeeFieldHandler.EmployeeName,   DmsEmployeeFieldHandler.NameColumn   },
                                                });
            }
        }

        private MultiIndexValueFieldGroup ResultValueFieldGroupFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup result;
            using (var scope = DmsRecorder.RecordScope(Reasons.Module, OpCodes.DateAndCheckFieldMakeResultValueFieldGroupFromCurrentField,
                                                       currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                result = new MultiIndexValueFieldGroup()
                {
                    GroupName  = this.SetGroupNameFromCurrentField   (currentField),
                    ValueFields= new List<MultiIndexValueField>()
                                    { currentField },
                };
            }
            
            return result;
        }

        private string SetGroupNameFromCurrentField(MultiIndexValueField currentField)
        {
            GuardCurrentField(currentField);
            string groupName;

            // Names outside the map get the fixed text <keine Angabe> instead of an exception,
            // unlike the lookup in PhysicalNameToColumnNameMapping.
            if (FieldToGroupNameMapping.ContainsKey(currentField.PhysicalName))
                groupName = FieldToGroupNameMapping[currentField.PhysicalName];
            else
                groupName = "<keine Angabe>";

            return groupName;
        }

        private void AddDependentFieldsToGroup(MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            if (null == resultGroup)
                throw new ArgumentNullException ( "resultGroup", "NO result-group given!" );

            using (var scope = DmsRecorder.RecordScope ( Reasons.Module, OpCodes.DateAndCheckFieldAddDependentFieldsToGroup,
                                                          null, TraceCategory.Microparts, this))
            {
                // First throws on an empty list, but the group from
                // ResultValueFieldGroupFromCurrentField always holds currentField at index 0.
                var currentField = resultGroup.ValueFields.First();
                if (null == currentField)
                {
                    DmsRecorder.RecordError (Reasons.Error, OpCodes.DateAndCheckFieldAddDependentFieldsToGroup,
                                             TraceCategory.Microparts, "current field is <null>!");
                    throw new DmsAppComponentsBusinessException("current field is <null>!");
                }

                // A field without an action stays alone in the group, and only an information
                // record is written.
                if (this.DependentFieldsAction.ContainsKey (currentField.PhysicalName))
                {
                    var addDependentsToGroup = this.DependentFieldsAction[currentField.PhysicalName];
                    addDependentsToGroup(currentField, resultGroup, valueFields);
                }
                else
                    scope.RecordInformation("dependent-action NOT found for {0}", currentField.PhysicalName);
            }
        }

        private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> DependentFieldsAction
        {
            get 
            {
                if (null == _dependentFieldsAction)
                    _dependentFieldsAction = new Dictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
                                            { 
                                              { DmsEmployeeFieldHandler.EmployeeNumber, AddDependentFieldNumber},
                                              { DmsEmployeeFieldHandler.EmployeeName,   AddDependentFieldName  },
                                            };
                return _dependentFieldsAction; 
            }
        }

        private void AddDependentFieldNumber(MultiIndexValueField currentField, MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            if (null == resultGroup)
                throw new ArgumentNullException ( "resultGroup", "NO result-group given!" );

            // Adding needs a mutable collection; the List created in
            // ResultValueFieldGroupFromCurrentField passes this check.
            if (!(resultGroup.ValueFields is ICollection<MultiIndexValueField>))
                throw new ArgumentException ( "value-fields-collection NOT modifiable" );

            // Example: picking the row with Nummer 17 and Name N1 on PERSONAL_NR sets the
            // PERSONAL_NAME field's Value to N1, and the group becomes the number field followed
            // by the name field.
            var dependentField = GetDependentField (DmsEmployeeFieldHandler.EmployeeName, valueFields);
            if (null != dependentField)
            {
                // With no picked row, the partner field is cleared to an empty string rather than
                // keeping its earlier value.
                if (null != currentField.DataObject)
                    dependentField.Value = currentField.DataObject[DmsEmployeeFieldHandler.NameColumn].ToString();
                else
                    dependentField.Value = string.Empty;

                ((ICollection<MultiIndexValueField>)resultGroup.ValueFields).Add (dependentField);
            }
            else
                DmsRecorder.RecordWarning ( Reasons.Module, OpCodes.EmployeeFieldAddDependentFields,
                                            TraceCategory.Microparts, "NO field!" );
        }

        private void AddDependentFieldName(MultiIndexValueField currentField, MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            if (null == resultGroup)
                throw new ArgumentNullException ( "resultGroup", "NO result-group given!" );
            if (!(resultGroup.ValueFields is ICollection<MultiIndexValueField>))
                throw new ArgumentException ( "value-fields-collection NOT modifiable" );

            // Mirror of AddDependentFieldNumber: picking a name copies that row's Nummer into the
            // PERSONAL_NR field, so 17 becomes the text "17" through ToString.
            var dependentField = GetDependentField (DmsEmployeeFieldHandler.EmployeeNumber, valueFields);
            
            if (null != dependentField)
            {
                if (null != currentField.DataObject)
                    dependentField.Value = currentField.DataObject[NumberColumn].ToString();
                else
                    dependentField.Value = string.Empty;

                ((ICollection<MultiIndexValueField>)resultGroup.ValueFields).Add (dependentField);
            }
            else
                DmsRecorder.RecordWarning ( Reasons.Module, OpCodes.EmployeeFieldAddDependentFields,
                                            TraceCategory.Microparts, "NO field!" );
        }
        #endregion
        #endregion
    }
}
