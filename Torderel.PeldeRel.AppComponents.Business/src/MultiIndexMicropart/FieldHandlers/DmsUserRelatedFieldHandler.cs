/*
 * Builds the pick-list of users for person-related index fields and, when a value is picked,
 * returns the group of fields that must change together. GetInitialEditingInfo reads the users,
 * puts them into a single table inside editingInfo.ListOfValues and chooses which column the list
 * shows. GetValueFieldGroup then picks a strategy by the field's physical name. For the PNR/BEZ
 * pairs, it copies the other column of the chosen DataRow into the partner field, or clears the
 * partner. All other listed fields form a group holding only themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;


namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    public sealed class DmsUserRelatedFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region Constants

        /// <summary>
        /// Name given to the only table this handler adds; all later code reaches it as Tables[0],
        /// not by this name.
        /// </summary>
        private const string UserTableName = "UsersTable";

        private const string ColumnPnr = "Pnr";

        private const string ColumnName = "Name";

        #endregion

        #region Fields

        /// <summary>
        /// Backing store for FieldStrategies; it stays null until the property is first read, and
        /// the filled map is then kept for the life of this instance.
        /// </summary>
        private IDictionary<string, Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>> _fieldStrategies;

        #endregion

        #region Methods

        /// <summary>
        /// Fills the list before any value is chosen: the table and its rows are built first, then
        /// DisplayMember is set to one of the columns just added. valueFields is not used here.
        /// </summary>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.TemporalInterfaceProcedureCall, OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetInitialEditingInfo, editingInfo.Field.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                try
                {
                    // get list of used users
                    IEnumerable<IUserSchema> users = GetDmsUsers();
                    // Rebuilds the table and adds one row per user; if no user access was
                    // available, users is null and the table keeps its columns but has no rows.
                    MakeDataSetForCurrentField(editingInfo, users);
                    scope.RecordInformation("users added");

                    SetDisplayNameForCurrentField(editingInfo);
                    scope.RecordInformation("display-name set");
                }
                catch (Exception ex)
                {
                    // System exceptions pass through untouched, without being recorded as errors.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.InternalError, OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetInitialEditingInfo, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", ex);
                    // Business exceptions are recorded above but rethrown unchanged, so they are
                    // not wrapped a second time.
                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    // Any other failure is recorded and wrapped in a business exception, with the
                    // original kept as the inner exception.
                    throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (User-related)", ex);
                }
            }
        }

        /// <summary>
        /// Returns the fields that must be updated together after currentField got a value. For a
        /// PNR/BEZ pair this also writes into the partner field found through valueFields. Any
        /// physical name that is not in FieldStrategies ends in a business exception.
        /// </summary>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            // Stays null unless a strategy runs; it is only returned when no exception was thrown.
            MultiIndexValueFieldGroup group = null;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.TemporalInterfaceProcedureCall, OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetValueFieldGroup, currentField.PhysicalName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
            {
                try
                {
                    // get field-name of dependent fields
                    string groupName;
                    string pnrFieldName;
                    string nameFieldName;
                    // Fills the three names only for the four PNR/BEZ fields; for every other
                    // field they stay null, and the single-field strategies ignore them.
                    GetGroupAndDependentFieldNamesFromField(currentField, out groupName, out pnrFieldName, out nameFieldName);

                    if (FieldStrategies.ContainsKey(currentField.PhysicalName))
                    {
                        Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup> strategy = FieldStrategies[currentField.PhysicalName];
                        // A null entry makes this a business exception, the same way a missing key
                        // does, so callers get one kind of failure for both.
                        if (strategy != null)
                        {
                            group = strategy(currentField, groupName, pnrFieldName, nameFieldName, valueFields);
                        }
                        else
                        {
                            string message = string.Format(CultureInfo.CurrentCulture, "strategy is <null> for field {0}", currentField.PhysicalName);
                            scope.RecordInformation("ERROR: {0}", message);
                            throw new DmsAppComponentsBusinessException(message);
                        }
                    }
                    else
                    {
                        string message = string.Format(CultureInfo.CurrentCulture, "NO strategy found for field {0}", currentField.PhysicalName);
                        scope.RecordInformation("ERROR: {0}", message);
                        throw new DmsAppComponentsBusinessException(message);
                    }
                }
                catch (Exception ex)
                {
                    // The two business exceptions thrown above also land here: they are recorded
                    // as errors and then rethrown as they are.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.InternalError, OpCodes.MultiIndexDialog.FieldHandlersModule.UserRelatedGetValueFieldGroup, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", ex);
                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (User related)", ex);
                }

                // Reached only on success, so the scope records whether the strategy gave a group
                // or null.
                scope.SetScopeReturnValue((group != null) ? "result-group OK" : "result-group <null>");
            }

            return group;
        }

        private IDictionary<string, Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>> FieldStrategies
        {
            get
            {
                // Built on first use and not rebuilt later. Every key must also be handled in
                // MakeDataSetForField and SetDisplayNameForCurrentField so that the list and the
                // group logic agree.
                if (_fieldStrategies == null)
                {
                    // Both fields of each PNR/BEZ pair share one strategy, which uses the names
                    // from GetGroupAndDependentFieldNamesFromField to tell which half was edited.
                    _fieldStrategies = new Dictionary<string, Func<MultiIndexValueField, string, string, string, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>>()
                        {
                            { "ERLEDIGUNG_PNR", CreateFieldGroupForErledigerErsteller },
                            { "ERLEDIGUNG_BEZ", CreateFieldGroupForErledigerErsteller },
                            { "ERSTELLER_PNR", CreateFieldGroupForErledigerErsteller },
                            { "ERSTELLER_BEZ", CreateFieldGroupForErledigerErsteller },
                            { "KENNTNIS_BEZ", CreateFieldGroupForKenntnisnehmer },
                            { "P1_BEZ", CreateFieldGroupForCurrentField },
                            { "P2_BEZ", CreateFieldGroupForCurrentField },
                            { "P3_BEZ", CreateFieldGroupForCurrentField },
                            { "P4_BEZ", CreateFieldGroupForCurrentField },
                            { "P5_BEZ", CreateFieldGroupForCurrentField },
                            { "VERTRAGS_WV_BEZ", CreateFieldGroupForCurrentField },
                        };
                }

                return _fieldStrategies;
            }
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the data access service gives no model access
        /// for IUserSchema; AddUsersData accepts that.
        /// </summary>
        private IEnumerable<IUserSchema> GetDmsUsers()
        {
            IEnumerable<IUserSchema> users = null;
            IDmsDataModelAccess<IUserSchema> userAccess = this.DataAccessService.AsDataModelAccess<IUserSchema>(null);
            if (userAccess != null)
            {
                // Only users whose SysIndexState is below 65000 are read; users at or above that
                // value never appear in the list.
                users = userAccess.Read(user => user.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }

            return users;
        }

        /// <summary>
        /// Replaces everything in ListOfValues with one fresh table whose columns depend on the
        /// physical name, so Tables[0] is always the table added here.
        /// </summary>
        private void MakeDataSetForField(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);

            // Clearing first keeps repeated calls from stacking tables; without it, Tables[0]
            // would still point to the old table.
            if (editingInfo.ListOfValues.Tables.Count > 0)
            {
                editingInfo.ListOfValues.Tables.Clear();
            }

            editingInfo.ListOfValues.Tables.Add(DmsUserRelatedFieldHandler.UserTableName);

            switch (editingInfo.Field.PhysicalName)
            {
                case "ERLEDIGUNG_PNR":
                case "ERLEDIGUNG_BEZ":
                case "ERSTELLER_PNR":
                case "ERSTELLER_BEZ":
                    editingInfo.ListOfValues.Tables[0].Columns.Add(DmsUserRelatedFieldHandler.ColumnPnr, typeof(string));
                    editingInfo.ListOfValues.Tables[0].Columns.Add(DmsUserRelatedFieldHandler.ColumnName, typeof(string));
                    break;
                case "KENNTNIS_BEZ":
                    // KENNTNIS_BEZ adds the same two columns as the other cases, but with Name
                    // before Pnr.
                    editingInfo.ListOfValues.Tables[0].Columns.Add(DmsUserRelatedFieldHandler.ColumnName, typeof(string));
                    editingInfo.ListOfValues.Tables[0].Columns.Add(DmsUserRelatedFieldHandler.ColumnPnr, typeof(string));
                    break;
                case "VERTRAGS_WV_BEZ":
                case "P1_BEZ":
                case "P2_BEZ":
                case "P3_BEZ":
                case "P4_BEZ":
                case "P5_BEZ":
                    editingInfo.ListOfValues.Tables[0].Columns.Add(DmsUserRelatedFieldHandler.ColumnPnr, typeof(string));
                    editingInfo.ListOfValues.Tables[0].Columns.Add(DmsUserRelatedFieldHandler.ColumnName, typeof(string));
                    break;
            }
        }

        /// <summary>
        /// Adds rows to Tables[0] and always sets ListSet, even when users is null and no rows were
        /// added.
        /// </summary>
        private void AddUsersData(MultiIndexFieldEditingInfo editingInfo, IEnumerable<IUserSchema> users)
        {
            GuardEditingInfo(editingInfo);

            if (users != null)
            {
                // Rows are sorted by the same display name that is written into them, using the
                // default string comparer; a user with no usable name has a null key and sorts
                // first.
                foreach (IUserSchema user in users.OrderBy(GetUserDisplayName))
                {
                    DataRow row = editingInfo.ListOfValues.Tables[0].NewRow();
                    // A table with one column receives only the name; otherwise each row gets the
                    // employee number under Pnr and the display name under Name.
                    if (editingInfo.ListOfValues.Tables[0].Columns.Count == 1)
                    {
                        row[DmsUserRelatedFieldHandler.ColumnName] = GetUserDisplayName(user);
                    }
                    else
                    {
                        row[DmsUserRelatedFieldHandler.ColumnPnr] = user.EmployeeNumber;
                        row[DmsUserRelatedFieldHandler.ColumnName] = GetUserDisplayName(user);
                    }
                    editingInfo.ListOfValues.Tables[0].Rows.Add(row);
                }
            }

            // Set after the loop, so the list counts as set even when it is empty.
            editingInfo.ListSet = true;
        }

        /// <summary>
        /// Picks the first non-empty value among LongName, FullName and LoginName. For example,
        /// LongName "" and FullName "A B" give "A B".
        /// </summary>
        private string GetUserDisplayName(IUserSchema user)
        {
            string name = null;
            if (user == null)
            {
                throw new ArgumentNullException("user", "NO user given!");
            }

            if (!string.IsNullOrEmpty(user.LongName))
            {
                name = user.LongName;
            }
            else if (!string.IsNullOrEmpty(user.FullName))
            {
                name = user.FullName;
            }
            else if (!string.IsNullOrEmpty(user.LoginName))
            {
                name = user.LoginName;
            }

            // Null when all three are null or empty; the row's Name cell then holds null.
            return name;
        }

        /// <summary>
        /// The table must exist before rows can be added, hence this order; both steps work on
        /// Tables[0].
        /// </summary>
        private void MakeDataSetForCurrentField(MultiIndexFieldEditingInfo editingInfo, IEnumerable<IUserSchema> users)
        {
            GuardEditingInfo(editingInfo);

            MakeDataSetForField(editingInfo);
            AddUsersData(editingInfo, users);
        }

        /// <summary>
        /// The PNR fields show the Pnr column and every other listed field shows Name. The map is
        /// built again on each call.
        /// </summary>
        private void SetDisplayNameForCurrentField(MultiIndexFieldEditingInfo editingInfo)
        {
            IDictionary<string, string> dict = new Dictionary<string, string>()
                {
                    { "ERLEDIGUNG_PNR", DmsUserRelatedFieldHandler.ColumnPnr },
                    { "ERLEDIGUNG_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "ERSTELLER_PNR", DmsUserRelatedFieldHandler.ColumnPnr },
                    { "ERSTELLER_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "KENNTNIS_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "P1_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "P2_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "P3_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "P4_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "P5_BEZ", DmsUserRelatedFieldHandler.ColumnName },
                    { "VERTRAGS_WV_BEZ", DmsUserRelatedFieldHandler.ColumnName }
                };

            GuardEditingInfo(editingInfo);

            if (dict.ContainsKey(editingInfo.Field.PhysicalName))
            {
                editingInfo.DisplayMember = dict[editingInfo.Field.PhysicalName];
            }
            else
            {
                // A name that is not in the map falls back to Name.
                editingInfo.DisplayMember = DmsUserRelatedFieldHandler.ColumnName;
            }
        }

        /// <summary>
        /// Resets all three value slots, so a partner field keeps no stale text, object or row from
        /// an earlier choice.
        /// </summary>
        private void ClearField(MultiIndexValueField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            field.Value = null;
            field.ValueObject = null;
            field.DataObject = null;
        }

        /// <summary>
        /// Maps either half of the ERLEDIGUNG or ERSTELLER pair to its group name and both field
        /// names. For example, ERSTELLER_BEZ gives "Ersteller", "ERSTELLER_PNR", "ERSTELLER_BEZ".
        /// The comparisons are ordinal and case-sensitive.
        /// </summary>
        private void GetGroupAndDependentFieldNamesFromField(MultiIndexValueField currentField, out string groupName, out string pnrFieldName, out string nameFieldName)
        {
            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }

            // The out values start as null, so a name outside the four pair names returns three
            // nulls.
            groupName = null;
            pnrFieldName = null;
            nameFieldName = null;

            if (string.Equals(currentField.PhysicalName, "ERLEDIGUNG_PNR", StringComparison.Ordinal))
            {
                groupName = "Erlediger";
                pnrFieldName = currentField.PhysicalName;
                nameFieldName = "ERLEDIGUNG_BEZ";
            }
            else if (string.Equals(currentField.PhysicalName, "ERLEDIGUNG_BEZ", StringComparison.Ordinal))
            {
                groupName = "Erlediger";
                pnrFieldName = "ERLEDIGUNG_PNR";
                nameFieldName = currentField.PhysicalName;
            }
            else if (string.Equals(currentField.PhysicalName, "ERSTELLER_PNR", StringComparison.Ordinal))
            {
                groupName = "Ersteller";
                pnrFieldName = currentField.PhysicalName;
                nameFieldName = "ERSTELLER_BEZ";
            }
            else if (string.Equals(currentField.PhysicalName, "ERSTELLER_BEZ", StringComparison.Ordinal))
            {
                groupName = "Ersteller";
                pnrFieldName = "ERSTELLER_PNR";
                nameFieldName = currentField.PhysicalName;
            }
        }

        /// <summary>
        /// Syncs one PNR/BEZ pair from the DataRow stored in field.DataObject. The group always
        /// lists the PNR field first and the BEZ field second, whichever half was edited.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupForErledigerErsteller(MultiIndexValueField field, string groupName, string pnrFieldName, string nameFieldName, IReadOnlyDictionary<string, MultiIndexValueField> valueList)
        {
            GuardCurrentField(field);

            // These checks fail for any field outside the four pair names, because
            // GetGroupAndDependentFieldNamesFromField leaves these names null.
            if (string.IsNullOrEmpty(pnrFieldName))
            {
                throw new ArgumentNullException("pnrFieldName", "NO field-name for PNR");
            }

            if (string.IsNullOrEmpty(nameFieldName))
            {
                throw new ArgumentNullException("nameFieldName", "NO field-name for BEZ");
            }

            MultiIndexValueFieldGroup group = new MultiIndexValueFieldGroup()
                {
                    GroupName = groupName,
                    ValueFields = new List<MultiIndexValueField>()
                };

            ICollection<MultiIndexValueField> groupMembers = (group.ValueFields as ICollection<MultiIndexValueField>);
            if (groupMembers == null)
            {
                throw new ArgumentException("field-collection NOT modifiable!");
            }

            // The chosen row from the list built by GetInitialEditingInfo; it must have both Pnr
            // and Name columns for the lookups below.
            DataRow row = field.DataObject;

            // The PNR half was edited, so the Name cell of the row is copied into the BEZ partner
            // field.
            if (string.Equals(field.PhysicalName, pnrFieldName, StringComparison.Ordinal))
            {
                groupMembers.Add(field);
                MultiIndexValueField nameField = GetDependentField(nameFieldName, valueList);
                if (row != null)
                {
                    // A DBNull cell clears the partner instead of copying it, so the partner never
                    // holds a value that does not belong to the chosen row.
                    if (row[DmsUserRelatedFieldHandler.ColumnName] != DBNull.Value)
                    {
                        nameField.Value = row[DmsUserRelatedFieldHandler.ColumnName] as string;
                        nameField.ValueObject = row[DmsUserRelatedFieldHandler.ColumnName] as string;
                        nameField.DataObject = row;
                    }
                    else
                    {
                        ClearField(nameField);
                    }
                }
                else
                {
                    ClearField(nameField);
                }
                // The partner is added even when it was cleared, so the caller also refreshes the
                // emptied field.
                groupMembers.Add(nameField);
            }
            else
            {
                // The BEZ half was edited. For example, choosing a row in ERSTELLER_BEZ copies
                // that row's Pnr into ERSTELLER_PNR and shares the same row as its DataObject.
                MultiIndexValueField pnrField = GetDependentField(pnrFieldName, valueList);
                if (row != null)
                {
                    if (row[DmsUserRelatedFieldHandler.ColumnPnr] != DBNull.Value)
                    {
                        pnrField.Value = row[DmsUserRelatedFieldHandler.ColumnPnr] as string;
                        pnrField.ValueObject = row[DmsUserRelatedFieldHandler.ColumnPnr] as string;
                        pnrField.DataObject = row;
                    }
                    else
                    {
                        ClearField(pnrField);
                    }
                }
                else
                {
                    ClearField(pnrField);
                }

                // The PNR partner is added first to keep the PNR, BEZ order used in the other
                // branch.
                groupMembers.Add(pnrField);
                groupMembers.Add(field);
            }

            return group;
        }

        /// <summary>
        /// The group holds only the edited field and has no group name; the name and list
        /// parameters exist only to match the strategy signature.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupForKenntnisnehmer(MultiIndexValueField field, string groupName, string pnrField, string nameField, IReadOnlyDictionary<string, MultiIndexValueField> valueList)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            MultiIndexValueFieldGroup group = new MultiIndexValueFieldGroup()
                {
                    ValueFields = new List<MultiIndexValueField>()
                        {
                            field
                        }
                };

            return group;
        }

        /// <summary>
        /// Used for the P1 to P5 and VERTRAGS_WV fields: it builds a group of one field without a
        /// name, and no other field is touched.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupForCurrentField(MultiIndexValueField field, string groupName, string pnrField, string nameField, IReadOnlyDictionary<string, MultiIndexValueField> valueList)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field", "NO field given!");
            }

            MultiIndexValueFieldGroup group = new MultiIndexValueFieldGroup()
                {
                    ValueFields = new List<MultiIndexValueField>()
                        {
                            field
                        }
                };

            return group;
        }

        #endregion
    }
}
