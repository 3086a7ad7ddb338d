/*
 * Builds the pick list for a business-partner index field and, when the user picks a row, turns
 * that row into a group of hidden index values. GetInitialEditingInfo reads every IDebCred record
 * and rebuilds the single table in the editing info's ListOfValues DataSet, with the edited
 * field's column first. It fills that table sorted by the same field and names that column as the
 * display member. GetValueFieldGroup later receives the field whose DataObject holds the chosen
 * row, starts a group with it and, by the field's physical name, copies the other columns into
 * hidden dependent fields. The physical names and column names are tied together only by the
 * constants and the mapping, so both calls depend on them matching.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
    #endregion Using

    /// <summary>
    /// Class configuration MultiIndexFieldHandlerInstance, Strategy => DmsFieldHandlerDebCredStrategy
    /// </summary>
    public sealed class DmsDebCredFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region Constants

        /// <summary>
        /// Genereller Name für fachliche Personen in MultiIndex-Dialog
        /// </summary>
        private const string TableName = "Geschäftspartner";

        /// <summary>
        /// Feldname für Id
        /// </summary>
        private const string ColumnDebCredId = "DebKredId";

        /// <summary>
        /// Feldname für Person-Nr
        /// </summary>
        private const string ColumnDebCredNr = "Geschäftspartner-Nr.";

        /// <summary>
        /// Feldname für Person-Bez
        /// </summary>
        private const string ColumnDebCredBez = "Geschäftspartner-Bez.";

        /// <summary>
        /// Feldname für abweichende Nr.
        /// </summary>
        private const string ColumnDebCredAbwNr = "Fibu-Konto GP";

        /// <summary>
        /// Feldname für Kennzeichnung debitorisch/kreditorisch
        /// </summary>
        private const string ColumnDebCredCheck = "DebCredCheck";

        /// <summary>
        /// Feldname für Mandantennummer
        /// </summary>
        private const string ColumnDebCredClientNumber = "DebCredClientNumber";

        /// <summary>
        /// Physischer Feldname für Person-Nr
        /// </summary>
        private const string FieldDebCredNr = "DEBKRED_NR";

        /// <summary>
        /// Physischer Feldname für Person-Bez
        /// </summary>
        private const string FieldDebCredBez = "DEBKRED_BEZ";

        /// <summary>
        /// Physischer Feldname für nicht-eindeutiges Feld DebKredAbwNr.
        /// </summary>
        private const string FieldDebCredAbwNr = "DEBKRED_ABW_NR";

        /// <summary>
        /// Physischer Name für Id-Feld
        /// </summary>
        private const string FieldDebCredId = "DEBKRED_ID";

        /// <summary>
        /// Physische Kennzeichnung debitorisch/kreditorisch
        /// </summary>
        private const string FieldDebCredCheck = "DEBKRED_CHECK";

        #endregion Constants

        #region Private Fields

        /// <summary>
        /// Mapping von physischem Index auf Feldnamen im GUI
        /// </summary>
        private Dictionary<string, string> _physicalNameToColumnNameMapping;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Mapping von physischem Index auf Feldnamen im GUI
        /// </summary>
        private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping
        {
            // Built lazily on first read and then reused for the handler's lifetime. It maps five
            // physical field names to list column names; the client number column has no physical
            // counterpart.
            get
            {
                // The null-coalescing assignment creates the dictionary only when the field is
                // still null, so later reads return the same instance. A lookup with any physical
                // name not listed here throws KeyNotFoundException.
                return this._physicalNameToColumnNameMapping ?? (this._physicalNameToColumnNameMapping = new Dictionary<string, string>
                {
                    { FieldDebCredNr, ColumnDebCredNr },
                    { FieldDebCredBez, ColumnDebCredBez },
                    { FieldDebCredAbwNr, ColumnDebCredAbwNr },
                    { FieldDebCredId, ColumnDebCredId },
                    { FieldDebCredCheck, ColumnDebCredCheck }
                });
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Gets the initial editingInfo info required to use the field handler
        /// </summary>
        /// <param name="editingInfo">The base editingInfo info.</param>
        /// <param name="valueFields">A list of all known value fields of the document just now</param>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Guards
            this.GuardEditingInfo(editingInfo);

            // implementation
            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.DebCredGetInitialEditingInfo, editingInfo.Field.PhysicalName, TraceCategory.Microparts, this))
            {
                // Runs before the display member is set, so if loading the list fails the
                // exception leaves this method and DisplayMember stays untouched.
                this.FillDebCredData(editingInfo);

                // fill displayed field of dialog
                editingInfo.DisplayMember = this.PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

                // Reached only when both the list fill and the mapping lookup above succeeded.
                recorder.RecordInformation("editing info OK");
            }
        }

        /// <summary>
        /// Gets the value field group when one ore more fields of the value collection changed
        /// </summary>
        /// <param name="currentField">The current field which causes this method to get called</param>
        /// <param name="valueFields">A list of all known value fields of the document just now</param>
        /// <returns>The executed strategy</returns>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Guards
            this.GuardCurrentField(currentField);

            // implementation
            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.DebCredGetValueFieldGroup, currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                // The group is created before the switch, so every path returns a group that
                // already holds the current field as its first entry.
                var newFieldGroup = this.CreateNewFieldGroup(currentField, valueFields);

                // The field that triggered the call decides which columns become dependent fields;
                // each strategy copies the four values the field itself does not hold.
                switch (currentField.PhysicalName)
                {
                    // Number picked: name, ledger account, id and record type are copied from the
                    // chosen row.
                    case FieldDebCredNr:
                        this.ExecuteDebKredNrStrategy(currentField, newFieldGroup, valueFields);
                        break;

                    // Name picked: number, ledger account, id and record type are copied.
                    case FieldDebCredBez:
                        this.ExecuteDebKredBezStrategy(currentField, newFieldGroup, valueFields);
                        break;

                    // Ledger account picked: number, name, id and record type are copied.
                    case FieldDebCredAbwNr:
                        this.ExecuteDebKredAbwNrStrategy(currentField, newFieldGroup, valueFields);
                        break;

                    // Any other physical name, for example the id or check field itself, only gets
                    // this trace entry and no dependent fields.
                    default:
                        recorder.RecordInformation("ERROR: no strategy for this field", currentField.PhysicalName);
                        break;
                }

                // For the three handled fields the group holds five entries, the current field
                // plus four dependent ones; in the default case it holds only the current field.
                return newFieldGroup;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Fills DebCred data
        /// </summary>
        /// <param name="editingInfo">The editing info</param>
        private void FillDebCredData(MultiIndexFieldEditingInfo editingInfo)
        {
            // The trace scope is disposed when the block ends, including when the catch below
            // rethrows.
            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.GetDebCredData, null, TraceCategory.Microparts, this))
            {
                // Every failure inside this block, including the ArgumentException raised below,
                // passes through the single catch that follows.
                try
                {
                    // get all fiscal debCreds
                    // there is no filter in our data access, so we have to filter our list by ourselves
                    var dmsDebCredDataAccess = this.DataAccessService.AsDataModelAccess<IDebCred>(null);

                    // Without a data access object no list can be built; the exception thrown here
                    // is handled by this method's own catch like any other error.
                    if (dmsDebCredDataAccess == null)
                    {
                        throw new ArgumentException(string.Concat("debcred-data-access is <null>!"));
                    }

                    // get all debCreds
                    var allDebCreds = dmsDebCredDataAccess.Read();

                    // create a table for list of values first
                    this.CreateListOfValuesTable(editingInfo);

                    // fill list of values
                    foreach (var currentDebCred in this.GetSortedDebCreds(editingInfo, allDebCreds))
                    {
                        // NewRow gives a detached row with the table's six columns; it only
                        // becomes part of the table when Rows.Add is called below.
                        var rowToInsert = editingInfo.ListOfValues.Tables[TableName].NewRow();

                        // fill interface columns
                        rowToInsert[ColumnDebCredId] = currentDebCred.Identifier;
                        // The columns were added by name only, so they are string columns and each
                        // value is stored as text.
                        rowToInsert[ColumnDebCredNr] = currentDebCred.Number;
                        // The name shown in the pick list; the Bez strategy later copies it into
                        // DEBKRED_BEZ.
                        rowToInsert[ColumnDebCredBez] = currentDebCred.Name;

                        // fill internal columns
                        rowToInsert[ColumnDebCredAbwNr] = currentDebCred.DifferingNumber;
                        // RecordType goes into the column that the strategies later copy into
                        // DEBKRED_CHECK.
                        rowToInsert[ColumnDebCredCheck] = currentDebCred.RecordType;
                        // The client number lives only in the list; no strategy copies it into a
                        // value field.
                        rowToInsert[ColumnDebCredClientNumber] = currentDebCred.ClientNumber;

                        // add new created row
                        editingInfo.ListOfValues.Tables[TableName].Rows.Add(rowToInsert);
                    }

                    // finally set editing info flag "list of values set" 
                    editingInfo.ListSet = true;

                    // Logged only after ListSet has been set, so this entry marks a complete list.
                    recorder.RecordInformation("debCred dataset created");
                }
                catch (Exception ex)
                {
                    // do not record system exceptions
                    if (ex.IsSystemException())
                    {
                        // A bare throw keeps the original stack trace, and these exceptions leave
                        // without an error entry.
                        throw;
                    }

                    // Every remaining exception is recorded once here, whether it is rethrown as
                    // it is or wrapped below.
                    DmsRecorder.RecordError(Reasons.ErrorRecoverable, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.GetDebCredData, TraceCategory.Microparts, ex);

                    // do not wrap an exdeption with mandatory dialog with custom key
                    if (ex.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        // A business exception is passed on as it is, so its own message and
                        // dialog key reach the caller unwrapped.
                        throw;
                    }

                    // Any other error is wrapped, with the original kept as the inner exception.
                    throw new DmsAppComponentsBusinessException("Error first level: DebCred", ex);
                }
            }
        }

        /// <summary>
        /// Recreate table in editing info
        /// </summary>
        /// <param name="editingInfo">The editing info where this table belongs to</param>
        private void CreateListOfValuesTable(MultiIndexFieldEditingInfo editingInfo)
        {
            // release existing table and its rows including values first
            editingInfo.ListOfValues.Clear();
            if (editingInfo.ListOfValues.Tables.Contains(TableName))
            {
                editingInfo.ListOfValues.Tables.Remove(TableName);
            }

            // create a table
            editingInfo.ListOfValues.Tables.Add(TableName);

            // create appropriate columns...
            switch (editingInfo.Field.PhysicalName)
            {
                // Each case adds the same six columns; only the order differs, and the edited
                // field's own column always comes first.
                case FieldDebCredNr:
                    // Number first, then name, so the list leads with the number the user types
                    // into this field.
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredNr);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredBez);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredCheck);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredClientNumber);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredAbwNr);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredId);
                    break;

                // For the name field the name column leads and the number follows it.
                case FieldDebCredBez:
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredBez);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredNr);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredCheck);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredClientNumber);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredAbwNr);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredId);
                    break;

                // For the ledger account field its own column leads, and the number moves to fifth
                // place.
                case FieldDebCredAbwNr:
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredAbwNr);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredBez);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredCheck);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredClientNumber);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredNr);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnDebCredId);
                    // Any other physical name leaves the table without columns.
                    break;
            }
        }

        /// <summary>
        /// Creates a new FieldGroup
        /// </summary>
        /// <param name="currentField">The current field which causes the field group </param>
        /// <param name="valueFields">A list of all known value fields of the document just now</param>
        /// <returns>Returns a field group holding the current field</returns>
        private MultiIndexValueFieldGroup CreateNewFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Re-checks the field because this method dereferences currentField.PhysicalName right
            // away for the trace scope.
            this.GuardCurrentField(currentField);

            // No variable is needed: the using block still disposes the scope when the return
            // below leaves it.
            using (DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.CreateNewFieldDebCredGroup, currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                // The group carries the same name as the list table. Its ValueFields is a List,
                // which is what lets AddDependentField cast it to ICollection and append to it.
                return new MultiIndexValueFieldGroup
                {
                    GroupName = TableName, ValueFields = new List<MultiIndexValueField> { currentField }, ReplaceExistingGroup = true
                };
            }
        }

        /// <summary>
        /// Adds a dependent field to fieldGroup or changes an existing one
        /// </summary>
        /// <param name="physicalFieldName">The physical field name of the dependent field</param>
        /// <param name="columnName">The column name of the dependent field</param>
        /// <param name="currentField">The current field holding a ListOfValues row</param>
        /// <param name="fieldGroup">The field group target where dependent field should be added to</param>
        /// <param name="valueFields">The current value field collection</param>
        private void AddDependentField(string physicalFieldName, string columnName, MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Each strategy call passes the same currentField, so this guard runs four times per
            // group build.
            this.GuardCurrentField(currentField);

            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.AddDependentDebCredField, physicalFieldName, TraceCategory.Microparts, this))
            {
                // check parameter
                if (string.IsNullOrWhiteSpace(physicalFieldName))
                {
                    // The physical name is also the name a newly created dependent field is given,
                    // so it cannot be blank.
                    throw new ArgumentException("physical field name is <<null>> or empty");
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    // The column name is used as the row index below and as the display name of a
                    // created field.
                    throw new ArgumentException("column name is <<null>> or empty");
                }

                if (fieldGroup == null)
                {
                    // Checked before the cast below, which would otherwise turn a null group into
                    // the misleading "not modifiable" message.
                    throw new ArgumentException("field group is <<null>>");
                }

                // The cast succeeds only for a collection type that accepts Add; for a read-only
                // sequence it yields null.
                var valueFieldCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;

                if (valueFieldCollection == null)
                {
                    // Without a writable collection no dependent field could be added to the
                    // group.
                    throw new ArgumentException("value-fields-collection NOT modifiable");
                }

                // get dependent field from received collection
                var dependentField = this.GetDependentField(physicalFieldName, valueFields);

                // When no existing field comes back for this physical name, a new hidden one is
                // built so the group still carries the value.
                if (dependentField == null)
                {
                    // create dependent field if not found in received collection and add it
                    dependentField = new MultiIndexValueField
                    {
                        Hidden = true, PhysicalName = physicalFieldName, DisplayName = columnName
                    };

                    // Logged so the trace shows which dependent fields had to be created rather
                    // than reused.
                    recorder.RecordInformation(string.Format("field created : '{0}'", physicalFieldName));
                }

                // update its value
                if (currentField.DataObject != null)
                {
                    // Both properties receive the same text taken from the chosen row's column,
                    // for example the name column when the number was picked.
                    dependentField.ValueObject = currentField.DataObject[columnName].ToString();
                    // Set to the same string as ValueObject, so the two stay equal for dependent
                    // fields.
                    dependentField.Value = currentField.DataObject[columnName].ToString();
                }
                else
                {
                    // With no row chosen both values are emptied, so picking nothing clears the
                    // dependent fields instead of leaving old values behind.
                    dependentField.ValueObject = string.Empty;
                    // Keeps Value equal to ValueObject in the cleared case as well.
                    dependentField.Value = string.Empty;
                }

                // Reused and newly created fields are both appended; the order of the strategy
                // calls fixes their order in the group after the current field.
                valueFieldCollection.Add(dependentField);
            }
        }

        /// <summary>
        /// Executes strategy for DebKredNr and adds all needed dependent field values
        /// </summary>
        /// <param name="currentField">The current field holding a ListOfValues row</param>
        /// <param name="fieldGroup">The field group target where dependent fields should be added to</param>
        /// <param name="valueFields">The current value field collection</param>
        private void ExecuteDebKredNrStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // fieldGroup must not be null here: its GroupName is read for the trace scope before
            // AddDependentField's own null check can run.
            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.ExecuteDebKredNrStrategy, fieldGroup.GroupName, TraceCategory.Microparts, this))
            {
                // Four calls copy name, ledger account, id and record type; the number is already
                // in the group as the current field.
                this.AddDependentField(FieldDebCredBez, ColumnDebCredBez, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredAbwNr, ColumnDebCredAbwNr, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredId, ColumnDebCredId, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredCheck, ColumnDebCredCheck, currentField, fieldGroup, valueFields);

                // Logged after all four fields were added; an exception in any call skips this
                // entry.
                recorder.RecordInformation("dependent fields added for DebKredNr strategy");
            }
        }

        /// <summary>
        /// Executes strategy for DebKredBez and adds all needed dependent field values
        /// </summary>
        /// <param name="currentField">The current field holding a ListOfValues row</param>
        /// <param name="fieldGroup">The field group target where dependent field should be added to</param>
        /// <param name="valueFields">The current value field collection</param>
        private void ExecuteDebKredBezStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Same null requirement for fieldGroup as in the number strategy, since GroupName is
            // read here first.
            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.ExecuteDebKredBezStrategy, fieldGroup.GroupName, TraceCategory.Microparts, this))
            {
                // Mirrors the number strategy, with the number copied in place of the name.
                this.AddDependentField(FieldDebCredNr, ColumnDebCredNr, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredAbwNr, ColumnDebCredAbwNr, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredId, ColumnDebCredId, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredCheck, ColumnDebCredCheck, currentField, fieldGroup, valueFields);

                // Logged after the four dependent fields were added.
                recorder.RecordInformation("dependent fields added for DebKredBez strategy");
            }
        }

        /// <summary>
        /// Executes strategy for DebKrrdAbwNr and adds all needed dependent field values
        /// </summary>
        /// <param name="currentField">The current field holding a ListOfValues row</param>
        /// <param name="fieldGroup">The field group target where dependent field should be added to</param>
        /// <param name="valueFields">The current value field collection</param>
        private void ExecuteDebKredAbwNrStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // fieldGroup is read here for the trace, before any null check runs.
            using (var recorder = DmsRecorder.RecordScope(Reasons.EntryExit, OpCodes.MultiIndexDialog.CorporateFieldHandlersModule.ExecuteDebKredAbwNrStrategy, fieldGroup.GroupName, TraceCategory.Microparts, this))
            {
                // Copies number and name, then id and record type; the ledger account is the
                // current field.
                this.AddDependentField(FieldDebCredNr, ColumnDebCredNr, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredBez, ColumnDebCredBez, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredId, ColumnDebCredId, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldDebCredCheck, ColumnDebCredCheck, currentField, fieldGroup, valueFields);

                // Logged once all four dependent fields are in the group.
                recorder.RecordInformation("dependent fields added for DebKredAbwNr strategy");
            }
        }

        /// <summary>
        /// Returns sorted DebCreds according to field physical name of field handler editing info instance
        /// </summary>
        /// <param name="editingInfo">Editing info of field handler</param>
        /// <param name="commodities">List of DebKreds to sort</param>
        private IEnumerable<IDebCred> GetSortedDebCreds(MultiIndexFieldEditingInfo editingInfo, IEnumerable<IDebCred> commodities)
        {
            // The sort key matches the column placed first by CreateListOfValuesTable, so the list
            // is ordered by the value the user sees.
            switch (editingInfo.Field.PhysicalName)
            {
                case FieldDebCredNr:
                    // OrderBy is deferred and stable: the records are only sorted when the fill
                    // loop enumerates them, and equal numbers keep their read order.
                    return commodities.OrderBy(t => t.Number);

                case FieldDebCredBez:
                    // Sorted by name for the name field.
                    return commodities.OrderBy(t => t.Name);

                case FieldDebCredAbwNr:
                    // Sorted by ledger account for the ledger account field.
                    return commodities.OrderBy(t => t.DifferingNumber);

                default:
                    // Other fields get the records unsorted, in the order Read returned them.
                    return commodities;
            }
        }
        #endregion Private Methods
    }
}
