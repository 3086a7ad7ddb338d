/*
 * Fills the pick list for one index field and, once a value is picked, builds the group of fields
 * that value fills in. GetInitialEditingInfo looks up a fill strategy by the field's physical
 * name. Each strategy rebuilds the editing info's DataSet as one string-typed table, reads models
 * through the data access service, writes one row per model and names the column to show.
 * GetValueFieldGroup looks up a second strategy by the same name; it reads the chosen DataRow,
 * which the field carries in DataObject, to fill the related fields. Both lookup tables are built
 * on first use and kept, so a physical name must appear in both to work end to end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// Keeps no per-call state. Everything a call needs travels in the editing info or value field
    /// objects it is given, and the only instance fields are the two strategy tables built on first
    /// use.
    /// </summary>
    public sealed class DmsBrowseDatastoreFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        /// <summary>
        /// Columns for the simple lists: record types, record states, document states, access lists
        /// and objects. Id holds the key or access-list name and Name the text. The array order
        /// becomes the column order of the table.
        /// </summary>
        private static readonly string[] BasicDataColumns = new[] { ColumnIdValue, ColumnNameValue };

        /// <summary>
        /// Columns for the client list. The MANDANT_NR group strategy reads Nummer, Name, Id and
        /// Gruppe back from the chosen row, so dropping or renaming one here makes reading that row
        /// throw.
        /// </summary>
        private static readonly string[] ClientDataColumns = new[] {
            ColumnNumberValue,
            ColumnNameValue,
            ColumnIdValue,
            ColumnGroupNameValue
        };

        /// <summary>
        /// Columns for the numbered lists: cost centres and units, accounts, orders, incidents and
        /// projects. Id carries the entry's own number, Name its text and Nummer the client number
        /// it belongs to.
        /// </summary>
        private static readonly string[] IdNameNumberColumns = new[] { ColumnIdValue, ColumnNameValue, ColumnNumberValue };

		#region "Constants"
        /// <summary>
        /// Name of the only table CreateDataTable leaves in ListOfValues. The fill methods reach it
        /// only as Tables[0], which holds because CreateDataTable clears every other table first.
        /// </summary>
        private const string BrowseTableName = "BrowseTable";
        /// <summary>
        /// These column names are written by the fill methods and read back by the group strategies
        /// from the chosen DataRow, so changing one here affects both sides at once.
        /// </summary>
        private const string ColumnIdValue = "Id";
        private const string ColumnNameValue = "Name";
        private const string ColumnNumberValue = "Nummer";
        private const string ColumnGroupNameValue = "Gruppe";
        /// <summary>
        /// Recorder category under which every scope and error of this handler is logged.
        /// </summary>
        private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";
		#endregion

		#region "IMultiIndexFieldHandler"
        /// <summary>
        /// Sets up the pick list for editingInfo.Field. ListSet is marked true only after the
        /// strategy returns without an exception, so a failed fill leaves the flag as it was.
        /// Exceptions that DmsExceptionHelper counts as system exceptions pass through unlogged.
        /// Business exceptions are logged and rethrown unchanged. Anything else is logged and
        /// wrapped in a DmsAppComponentsBusinessException, with the original kept as the inner
        /// exception.
        /// </summary>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // The guard runs before the recorder scope opens because the scope reads
            // editingInfo.Field.PhysicalName.
            GuardEditingInfo(editingInfo);
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.MultiIndexDialog.FieldHandlersModule.BrowseDataGetInitialEditingInfo, editingInfo.Field.PhysicalName, TraceCategory, this))
            {
                try
                {
                    // The lookup needs the exact physical name. An empty name throws
                    // ArgumentNullException inside the try, so it goes through the same catch as
                    // any other failure.
                    Action<MultiIndexFieldEditingInfo> strategy = GetEditingInfoStrategyForField(editingInfo.Field.PhysicalName);
                    // The outcome of the lookup is recorded before the branch below, so the trace
                    // shows it even when that branch throws.
                    scope.RecordInformation(strategy != null ? "strategy OK" : " strategy <null>");
                    if (strategy != null)
                    {
                        strategy(editingInfo);
                        editingInfo.ListSet = true;
                    }
                    else
                    {
                        // A field with no entry in EditingInfoStrategies ends here. The catch
                        // below logs this business exception once and rethrows it unchanged.
                        throw new DmsAppComponentsBusinessException(String.Format(CultureInfo.CurrentCulture, "NO editing-strategy for {0}", editingInfo.Field.PhysicalName));
                    }
                }
                catch (Exception ex)
                {
                    // System exceptions are rethrown first, so they are neither logged here nor
                    // wrapped.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MultiIndexDialog.FieldHandlersModule.BrowseDataGetInitialEditingInfo, TraceCategory, ex);
                    // Business exceptions keep their type and message for the caller, including
                    // the one thrown above for a missing strategy.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }
                    // Any other failure, such as one raised while reading the data store, reaches
                    // the caller wrapped, with the original kept as the inner exception.
                    throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (Browse datastore)", ex);
                }
            }
        }

        /// <summary>
        /// Builds the group of fields that a chosen value fills. currentField must carry the picked
        /// DataRow in DataObject. The strategy for its physical name reads that row and returns the
        /// field itself first, then any related fields. An unknown name throws a business
        /// exception; error handling otherwise matches GetInitialEditingInfo. The outcome is
        /// recorded on the scope before the group is returned.
        /// </summary>
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);
            MultiIndexValueFieldGroup result;
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.MultiIndexDialog.FieldHandlersModule.BrowseDataGetValueFieldGroup, currentField.PhysicalName, TraceCategory, this))
            {
                try
                {
                    // Checking first turns an unknown name into a named business exception instead
                    // of the KeyNotFoundException the indexer would throw.
                    if (FieldGroupStrategies.ContainsKey(currentField.PhysicalName))
                    {
                        Func<MultiIndexValueField, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup> strategy = FieldGroupStrategies[currentField.PhysicalName];
                        // A null entry is reported as its own business exception rather than
                        // failing with a NullReferenceException on invocation.
                        if (strategy != null)
                        {
                            result = strategy(currentField, valueFields);
                        }
                        else
                        {
                            string message = String.Format(CultureInfo.CurrentCulture, "ERROR: group-strategy for field '{0}' is <null>", currentField.PhysicalName);
                            scope.RecordInformation(message);
                            throw new DmsAppComponentsBusinessException(message);
                        }
                    }
                    else
                    {
                        string message = String.Format(CultureInfo.CurrentCulture, "ERROR: field '{0}' NOT found in group-strategies", currentField.PhysicalName);
                        scope.RecordInformation(message);
                        throw new DmsAppComponentsBusinessException(message);
                    }
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.Error, OpCodes.MultiIndexDialog.FieldHandlersModule.BrowseDataGetValueFieldGroup, TraceCategory, ex);
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }
                    throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (Browse datastore)", ex);
                }
                // Reached only when no exception was thrown, so result is always assigned here.
                scope.SetScopeReturnValue(result != null ? "result-group OK" : "result-group <null>");
            }
            return result;
        }
		#endregion

		#region "EditingInfoStrategies"
        /// <summary>
        /// Backing store for EditingInfoStrategies; it stays null until the property is first read.
        /// </summary>
        private IDictionary<string, Action<MultiIndexFieldEditingInfo>> _editingInfoStrategies;

        /// <summary>
        /// Maps a physical field name to the method that fills its pick list. Pairs such as
        /// OBJEKT_01_ID and OBJEKT_01_BEZ share one method: both pick from the same list and differ
        /// only in which cell of the chosen row they use. The incident and project methods also
        /// check the name to choose their order and display column. Keys use the default comparer,
        /// so they are case-sensitive.
        /// </summary>
        private IDictionary<string, Action<MultiIndexFieldEditingInfo>> EditingInfoStrategies
        {
            get
            {
                // Built on first read and reused for every later call on this instance.
                if (_editingInfoStrategies == null)
                {
                    _editingInfoStrategies =
                        new Dictionary<string, Action<MultiIndexFieldEditingInfo>>()
                            {
                                { "BELEG_ART", MakeEditingInfoForRecordType },
                                { "BELEG_STATUS", MakeEditingInfoForRecordState },
                                { "DOKU_STATUS", MakeEditingInfoForDocumentState },
                                { "DOKU_ACL", MakeEditingInfoForDocumentAcl },
                                { "OBJEKT_01_ID", MakeEditingInfoForObject01 },
                                { "OBJEKT_01_BEZ", MakeEditingInfoForObject01 },
                                { "OBJEKT_02_ID", MakeEditingInfoForObject02 },
                                { "OBJEKT_02_BEZ", MakeEditingInfoForObject02 },
                                { "OBJEKT_03_ID", MakeEditingInfoForObject03 },
                                { "OBJEKT_03_BEZ", MakeEditingInfoForObject03 },
                                { "MANDANT_NR", MakeEditingInfoForClientNumber },
                                { "KOST1_NR", MakeEditingInfoForKostNr },
                                { "KOST2_NR", MakeEditingInfoForKostNr },
                                { "SACHKONTO_NR", MakeEditingInfoForSachkonto },
                                { "VERTRAGS_STATUS", MakeEditingInfoForVertragsstatus },
                                { "AUFTRAG_NR", MakeEditingInfoForAuftragsNr },
                                { "VORGANG_NR", MakeEditingInfoForVorgang },
                                { "VORGANG_BEZ", MakeEditingInfoForVorgang },
                                { "PROJEKT_NR", MakeEditingInfoForProjekt },
                                { "PROJEKT_BEZ", MakeEditingInfoForProjekt }
                            };
                }
                return _editingInfoStrategies;
            }
        }

        /// <summary>
        /// Backing store for FieldGroupStrategies; it stays null until the property is first read.
        /// </summary>
        private IDictionary<string, Func<MultiIndexValueField, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>> _fieldGroupStrategies;

        /// <summary>
        /// Maps a physical field name to the method that groups a chosen value with its related
        /// fields. The keys are the same twenty names as in EditingInfoStrategies, so a new field
        /// must be added to both tables. A name only in the first can be filled, but then makes
        /// GetValueFieldGroup throw. Simple lists map to a one-field group; objects, clients,
        /// incidents and projects add fields filled from the same row.
        /// </summary>
        private IDictionary<string, Func<MultiIndexValueField, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>> FieldGroupStrategies
        {
            get
            {
                if (_fieldGroupStrategies == null)
                {
                    _fieldGroupStrategies = new Dictionary<string, Func<MultiIndexValueField, IReadOnlyDictionary<string, MultiIndexValueField>, MultiIndexValueFieldGroup>>()
                                                {
                                                    { "BELEG_ART", CreateFieldGroupFromField },
                                                    { "BELEG_STATUS", CreateFieldGroupFromField },
                                                    { "DOKU_STATUS", CreateFieldGroupFromField },
                                                    { "DOKU_ACL", CreateFieldGroupFromField },
                                                    { "OBJEKT_01_ID", CreateObjectFieldGroupFromFieldWithDependingField },
                                                    { "OBJEKT_01_BEZ", CreateObjectFieldGroupFromFieldWithDependingField },
                                                    { "OBJEKT_02_ID", CreateObjectFieldGroupFromFieldWithDependingField },
                                                    { "OBJEKT_02_BEZ", CreateObjectFieldGroupFromFieldWithDependingField },
                                                    { "OBJEKT_03_ID", CreateObjectFieldGroupFromFieldWithDependingField },
                                                    { "OBJEKT_03_BEZ", CreateObjectFieldGroupFromFieldWithDependingField },
                                                    { "MANDANT_NR", CreateClientFieldGroupFromFieldWithDependingFields },
                                                    { "KOST1_NR", CreateFieldGroupFromField },
                                                    { "KOST2_NR", CreateFieldGroupFromField },
                                                    { "SACHKONTO_NR", CreateFieldGroupFromField },
                                                    { "VERTRAGS_STATUS", CreateFieldGroupFromField },
                                                    { "AUFTRAG_NR", CreateFieldGroupFromField },
                                                    { "VORGANG_NR", CreateVorgangFieldGroupFromFieldWithDependingField },
                                                    { "VORGANG_BEZ", CreateVorgangFieldGroupFromFieldWithDependingField },
                                                    { "PROJEKT_NR", CreateProjektFieldGroupFromFieldWithDependingField },
                                                    { "PROJEKT_BEZ", CreateProjektFieldGroupFromFieldWithDependingField }
                                                };
                }
                return _fieldGroupStrategies;
            }
        }

        /// <summary>
        /// Returns null rather than throwing for a name absent from the table, leaving the caller
        /// to report it. A null or empty name throws ArgumentNullException.
        /// </summary>
        private Action<MultiIndexFieldEditingInfo> GetEditingInfoStrategyForField(string physicalName)
        {
            Action<MultiIndexFieldEditingInfo> result = null;
            if (String.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }
            if (EditingInfoStrategies.ContainsKey(physicalName))
            {
                result = EditingInfoStrategies[physicalName];
            }
            return result;
        }

		#endregion

		#region "EditingInfoHelper"

        /// <summary>
        /// Replaces whatever tables dataSet held with one empty table named BrowseTable, whose
        /// columns are all string-typed and follow dataColumns in order. For example,
        /// ClientDataColumns gives columns Nummer, Name, Id and Gruppe. A null or empty column list
        /// throws ArgumentNullException. The fill methods call this before asking for data access,
        /// so a fill that then fails still leaves this empty table behind.
        /// </summary>
        private void CreateDataTable(DataSet dataSet, string[] dataColumns)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet", "NO dataSet given!");
            }
            if (dataColumns == null || dataColumns.Length == 0)
            {
                throw new ArgumentNullException("dataColumns", "NO dataColumns given!");
            }
            // Clearing first is what makes Tables[0] the new table. Otherwise a table left from an
            // earlier fill of the same editing info would stay at index 0.
            if (dataSet.Tables.Count > 0)
            {
                dataSet.Tables.Clear();
            }
            dataSet.Tables.Add(BrowseTableName);
            foreach (var column in dataColumns)
            {
                // Every column is typed string, so each value written later is stored as a string,
                // and reading a cell back with an as-string cast yields text.
                dataSet.Tables[0].Columns.Add(column, typeof(string));
            }
        }
		#endregion

		#region "FieldGroupHelper"
        /// <summary>
        /// Builds the group title for an object field from the second underscore-separated part of
        /// its name. OBJEKT_02_BEZ splits into OBJEKT, 02 and BEZ and yields "Objekt 02". A name
        /// without an underscore yields just "Objekt " with a trailing space. A null or empty name
        /// throws ArgumentNullException.
        /// </summary>
        private string GroupNameFromPhysicalName(string physicalName)
        {
            StringBuilder groupName = new StringBuilder("Objekt ");
            if (String.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }
            string[] splitPhysical = physicalName.Split(new[] { '_' });
            if (splitPhysical.Length > 1)
            {
                groupName.Append(splitPhysical[1].Trim());
            }
            return groupName.ToString();
        }

        /// <summary>
        /// Returns a new field for the other half of an object pair, filled from the same row. For
        /// OBJEKT_01_ID it is OBJEKT_01_BEZ with the row's Name cell; for OBJEKT_01_BEZ it is
        /// OBJEKT_01_ID with the Id cell. The result is always a newly created object. A name
        /// outside the six cases gives a field with no names or value. A null row gives one with
        /// names but no value.
        /// </summary>
        private MultiIndexValueField GetDependentObjectField(MultiIndexValueField theField, DataRow dataRow)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }
            MultiIndexValueField resultingField = new MultiIndexValueField();
            switch (theField.PhysicalName)
            {
                case "OBJEKT_01_ID":
                    resultingField.PhysicalName = "OBJEKT_01_BEZ";
                    resultingField.DisplayName = "Object 01 - Name";
                    SetObjectFieldValue(resultingField, ColumnNameValue, dataRow);
                    break;
                case "OBJEKT_01_BEZ":
                    resultingField.PhysicalName = "OBJEKT_01_ID";
                    resultingField.DisplayName = "Object 01 - Id";
                    SetObjectFieldValue(resultingField, ColumnIdValue, dataRow);
                    break;
                case "OBJEKT_02_ID":
                    resultingField.PhysicalName = "OBJEKT_02_BEZ";
                    resultingField.DisplayName = "Object 02 - Name";
                    SetObjectFieldValue(resultingField, ColumnNameValue, dataRow);
                    break;
                case "OBJEKT_02_BEZ":
                    resultingField.PhysicalName = "OBJEKT_02_ID";
                    resultingField.DisplayName = "Object 02 - Id";
                    SetObjectFieldValue(resultingField, ColumnIdValue, dataRow);
                    break;
                case "OBJEKT_03_ID":
                    resultingField.PhysicalName = "OBJEKT_03_BEZ";
                    resultingField.DisplayName = "Object 03 - Name";
                    SetObjectFieldValue(resultingField, ColumnNameValue, dataRow);
                    break;
                case "OBJEKT_03_BEZ":
                    resultingField.PhysicalName = "OBJEKT_03_ID";
                    resultingField.DisplayName = "Object 03 - Id";
                    SetObjectFieldValue(resultingField, ColumnIdValue, dataRow);
                    break;
            }
            return resultingField;
        }

        /// <summary>
        /// Stores the row as the field's DataObject in every case, then copies one cell. A string
        /// cell sets Value and ValueObject to that same string. Any other non-DBNull cell sets
        /// Value to its ToString and ValueObject to the raw object. A null row or DBNull cell
        /// leaves Value and ValueObject as they were. A column name not in the row's table makes
        /// the DataRow indexer throw.
        /// </summary>
        private void SetObjectFieldValue(MultiIndexValueField field, string columnName, DataRow dataRow)
        {
            if (field == null) throw new ArgumentNullException("field", "NO field given");
            if (String.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName", "NO columnName given");

            field.DataObject = dataRow;
            if (dataRow != null && dataRow[columnName] != DBNull.Value)
            {
                // Tables built by CreateDataTable have only string columns, so this cast normally
                // succeeds. The else branch covers a row whose cell holds a non-string.
                object fieldObject = dataRow[columnName] as string;
                if (fieldObject != null)
                {
                    field.Value = fieldObject as string;
                    field.ValueObject = fieldObject;
                }
                else
                {
                    field.Value = dataRow[columnName].ToString();
                    field.ValueObject = dataRow[columnName];
                }
            }
        }

        /// <summary>
        /// Reads one cell as text. A null row gives String.Empty, and so does a DBNull cell, which
        /// is what a never-assigned column in a new row holds. A cell holding a non-string gives
        /// null through the as cast. For example, an access-list row whose description starts with
        /// "$" keeps Name as DBNull, so reading it here gives an empty string.
        /// </summary>
        private string GetStringValueForColumn(DataRow data, string columnName)
        {
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName", "NO columnName given!");
            }
            string result = String.Empty;
            if (data != null && data[columnName] != DBNull.Value)
            {
                result = data[columnName] as string;
            }
            return result;
        }

        /// <summary>
        /// Adds one related field, filled from the chosen row, to resultingFieldList. The field is
        /// the one GetDependentField returns for physicalName from valueFieldList; when that
        /// returns null, a new field with the given names is made. Either way DataObject, Hidden,
        /// Value and ValueObject are overwritten. Value and ValueObject both get the cell's text,
        /// or String.Empty when data is null. Each required argument that is null or empty throws
        /// ArgumentNullException.
        /// </summary>
        private void AddOrUpdateDependentFieldFromData(DataRow data, string physicalName, string displayName, string columnName,
                                             IReadOnlyDictionary<string, MultiIndexValueField> valueFieldList,
                                             IList<MultiIndexValueField> resultingFieldList, bool hidden = false)
        {
            if (String.IsNullOrEmpty(physicalName))
            {
                throw new ArgumentNullException("physicalName", "NO physicalName given!");
            }
            if (String.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName", "NO displayName given!");
            }
            if (String.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName", "NO columnName given!");
            }
            if (valueFieldList == null)
            {
                throw new ArgumentNullException("valueFieldList", "NO valueFieldList given");
            }
            if (resultingFieldList == null)
            {
                throw new ArgumentNullException("resultingFieldList", "NO resultingFieldList given!");
            }
            MultiIndexValueField field = GetDependentField(physicalName, valueFieldList);
            if (field == null)
            {
                field = new MultiIndexValueField
                    {
                        PhysicalName = physicalName,
                        DisplayName = displayName
                    };
            }
            field.DataObject = data;
            // Hidden is set on reused and new fields alike. The client fields pass true; the
            // incident and project partners keep the default false.
            field.Hidden = hidden;
            string value = String.Empty;
            if (data != null)
            {
                // data is known to be non-null here, so only a DBNull cell leaves the value empty,
                // and a column missing from the row's table throws.
                value = GetStringValueForColumn(data, columnName);
            }
            field.Value = value;
            field.ValueObject = value;
            resultingFieldList.Add(field);
        }
		#endregion

		#region "EditingInfoPreparation"

        /// <summary>
        /// Fills the list of record types. Only models whose SysIndexState is below 65000 are read,
        /// in the order the data access returns them. Each gives a row with its Identifier,
        /// formatted in the current culture, as Id and its Name. The list shows the Name column.
        /// With no data access for IRecordType, a business exception is thrown after the empty
        /// table has already been created.
        /// </summary>
        private void MakeEditingInfoForRecordType(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            // The table must exist before any row is made, since rows come from Tables[0].NewRow
            // and take that table's columns.
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IRecordType> dataAccess = DataAccessService.AsDataModelAccess<IRecordType>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(recType => recType.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var recordType in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = recordType.Identifier.ToString(CultureInfo.CurrentCulture);
                    dataRow[ColumnNameValue] = recordType.Name;
                    // NewRow only creates a detached row; it joins the table, and so the pick
                    // list, only when added here.
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                // DisplayMember is set only after every row is added, so a failure while reading
                // keeps its earlier value.
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IRecordType");
            }
        }

        /// <summary>
        /// Same pattern as the record-type list, for record states read through IRecordState; the
        /// list shows the Name column.
        /// </summary>
        private void MakeEditingInfoForRecordState(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IRecordState> dataAccess = DataAccessService.AsDataModelAccess<IRecordState>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(recState => recState.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var recordState in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = recordState.Identifier.ToString(CultureInfo.CurrentCulture);
                    dataRow[ColumnNameValue] = recordState.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IRecordState");
            }
        }

        /// <summary>
        /// Same pattern for document states read through IDocumentState, with the same
        /// SysIndexState limit and the Name column shown.
        /// </summary>
        private void MakeEditingInfoForDocumentState(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IDocumentState> dataAccess = DataAccessService.AsDataModelAccess<IDocumentState>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(docState => docState.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var documentState in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = documentState.Identifier.ToString(CultureInfo.CurrentCulture);
                    dataRow[ColumnNameValue] = documentState.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IDocumentState");
            }
        }

        /// <summary>
        /// Fills the list for both OBJEKT_01_ID and OBJEKT_01_BEZ with Id and Name from IObject01
        /// models. The list always shows Name, even for the ID field. The chosen row keeps both
        /// cells, and GetDependentObjectField later takes the other cell for the partner field.
        /// </summary>
        private void MakeEditingInfoForObject01(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IObject01> dataAccess = DataAccessService.AsDataModelAccess<IObject01>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(obj01 => obj01.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var object01 in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = object01.Identifier.ToString(CultureInfo.CurrentCulture);
                    dataRow[ColumnNameValue] = object01.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IObject01");
            }
        }

        /// <summary>
        /// Same as the Object01 list, read through IObject02 for the OBJEKT_02 pair.
        /// </summary>
        private void MakeEditingInfoForObject02(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IObject02> dataAccess = DataAccessService.AsDataModelAccess<IObject02>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(obj02 => obj02.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var object02 in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = object02.Identifier.ToString(CultureInfo.CurrentCulture);
                    dataRow[ColumnNameValue] = object02.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IObject02");
            }
        }

        /// <summary>
        /// Same as the Object01 list, read through IObject03 for the OBJEKT_03 pair.
        /// </summary>
        private void MakeEditingInfoForObject03(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IObject03> dataAccess = DataAccessService.AsDataModelAccess<IObject03>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(obj03 => obj03.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var object03 in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = object03.Identifier.ToString(CultureInfo.CurrentCulture);
                    dataRow[ColumnNameValue] = object03.Name;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IObject03");
            }
        }

        /// <summary>
        /// Fills the client list with four columns, ordered by the key SortOrder.OrderByNumbering
        /// gives for each client's Number rather than in the order returned. The list shows the
        /// Nummer column. Name, Id and Gruppe are not shown but must be filled:
        /// CreateClientFieldGroupFromFieldWithDependingFields copies them into hidden fields once a
        /// client is chosen.
        /// </summary>
        private void MakeEditingInfoForClientNumber(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, ClientDataColumns);
            IDmsDataModelAccess<IClient> dataAccess = DataAccessService.AsDataModelAccess<IClient>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(client => client.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
				foreach (var client in dataModels.OrderBy(c => SortOrder.OrderByNumbering(c.Number)))
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnNumberValue] = client.Number;
                    dataRow[ColumnNameValue] = client.Name;
                    dataRow[ColumnIdValue] = client.Identifier;
                    dataRow[ColumnGroupNameValue] = client.Group;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNumberValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IClient");
            }
        }

        /// <summary>
        /// Fills the list of access lists. Unlike the other lists it reads every entry without a
        /// SysIndexState filter, then keeps only those with both a Name and a Description. The
        /// entry's Name goes into the Id column, which is the one shown. A Description starting
        /// with "$" is not copied, so that row's Name cell stays DBNull.
        /// </summary>
        private void MakeEditingInfoForDocumentAcl(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, BasicDataColumns);
            IDmsDataModelAccess<IAccessList> dataAccess = DataAccessService.AsDataModelAccess<IAccessList>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read().Where(acl => !String.IsNullOrEmpty(acl.Name) && !String.IsNullOrEmpty(acl.Description));
                foreach (var accessList in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = accessList.Name;
                    // Only the Name cell is skipped; the entry itself is still added to the list.
                    if (!accessList.Description.StartsWith("$"))
                    {
                        dataRow[ColumnNameValue] = accessList.Description;
                    }
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnIdValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for IAccessList");
            }
        }

        /// <summary>
        /// Serves both KOST1_NR and KOST2_NR. KOST1_NR reads company cost centres; any other name
        /// reads company cost units. Both branches write the entry's own Number to Id, its LongName
        /// to Name and its ClientNumber to Nummer. Rows are ordered by the key
        /// SortOrder.OrderByNumbering gives for Number. The list shows Id.
        /// </summary>
        private void MakeEditingInfoForKostNr(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);
            // The comparison is case-insensitive, but the strategy table lookup is not. So only a
            // field named exactly KOST1_NR reaches this branch, and only KOST2_NR the other.
            if (String.Equals(editingInfo.Field.PhysicalName, "KOST1_NR", StringComparison.OrdinalIgnoreCase))
            {
                IDmsDataModelAccess<ICompanyCostCentre> dataAccess = DataAccessService.AsDataModelAccess<ICompanyCostCentre>();
                if (dataAccess != null)
                {
                    var dataModels = dataAccess.Read(costCentre => costCentre.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
					foreach (var casCenter in dataModels.OrderBy(cost => SortOrder.OrderByNumbering(cost.Number)))
                    {
                        DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                        dataRow[ColumnIdValue] = casCenter.Number;
                        dataRow[ColumnNameValue] = casCenter.LongName;
                        dataRow[ColumnNumberValue] = casCenter.ClientNumber;
                        editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                    }
                }
                else
                {
                    throw new DmsAppComponentsBusinessException("NO data-access for ICompanyCostCentre");
                }
            }
            else
            {
                IDmsDataModelAccess<ICompanyCostUnit> dataAccess = DataAccessService.AsDataModelAccess<ICompanyCostUnit>();
                if (dataAccess != null)
                {
                    var dataModels = dataAccess.Read(costUnit => costUnit.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
					foreach (var costUnit in dataModels.OrderBy(cost => SortOrder.OrderByNumbering(cost.Number)))
                    {
                        DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                        dataRow[ColumnIdValue] = costUnit.Number;
                        dataRow[ColumnNameValue] = costUnit.LongName;
                        dataRow[ColumnNumberValue] = costUnit.ClientNumber;
                        editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                    }
                }
                else
                {
                    throw new DmsAppComponentsBusinessException("NO data-access for ICompanyCostUnit");
                }
            }
            // Set outside both branches. A missing data access throws first, so this is reached
            // only after a full fill.
            editingInfo.DisplayMember = ColumnIdValue;
        }

        /// <summary>
        /// Fills the account list from company nominal accounts, ordered by the
        /// SortOrder.OrderByNumbering key of AccountNumber. Id holds the AccountNumber, Name its
        /// AccountDescription and Nummer the ClientNumber. The list shows Id, and SACHKONTO_NR
        /// forms a one-field group.
        /// </summary>
        private void MakeEditingInfoForSachkonto(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);
            IDmsDataModelAccess<ICompanyNominalAccount> dataAccess = DataAccessService.AsDataModelAccess<ICompanyNominalAccount>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(account => account.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
				foreach (var account in dataModels.OrderBy(acc => SortOrder.OrderByNumbering(acc.AccountNumber)))
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = account.AccountNumber;
                    dataRow[ColumnNameValue] = account.AccountDescription;
                    dataRow[ColumnNumberValue] = account.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnIdValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyNominalAccount");
            }
        }

        /// <summary>
        /// Fills a one-column list of contract states: each model's State goes into Name, the only
        /// column, and is shown. There is no Id, so the chosen row carries only the state text, and
        /// the field forms a one-field group.
        /// </summary>
        private void MakeEditingInfoForVertragsstatus(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, new[] { ColumnNameValue });
            IDmsDataModelAccess<ICompanyContractState> dataAccess = DataAccessService.AsDataModelAccess<ICompanyContractState>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(contract => contract.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                foreach (var contractState in dataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnNameValue] = contractState.State;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnNameValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyContractState");
            }
        }

        /// <summary>
        /// Fills the order list from company order files, ordered by the SortOrder.OrderByNumbering
        /// key of Number. Number goes to Id, Description to Name and ClientNumber to Nummer. The
        /// list shows Id.
        /// </summary>
        private void MakeEditingInfoForAuftragsNr(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);
            IDmsDataModelAccess<ICompanyOrderfile> dataAccess = DataAccessService.AsDataModelAccess<ICompanyOrderfile>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(orderCaseFile => orderCaseFile.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
				foreach (var orderFile in dataModels.OrderBy(ocf => SortOrder.OrderByNumbering(ocf.Number)))
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = orderFile.Number;
                    dataRow[ColumnNameValue] = orderFile.Description;
                    dataRow[ColumnNumberValue] = orderFile.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
                editingInfo.DisplayMember = ColumnIdValue;
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyOrderfile");
            }
        }

        /// <summary>
        /// Fills the incident list for both VORGANG_NR and VORGANG_BEZ with the same rows: Number
        /// as Id, Description as Name and ClientNumber as Nummer. Only the order and the shown
        /// column depend on the field. The number field is ordered by the
        /// SortOrder.OrderByNumbering key of Number and shows Id. The description field is ordered
        /// by Description and shows Name.
        /// </summary>
        private void MakeEditingInfoForVorgang(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);
            IDmsDataModelAccess<ICompanyIncident> dataAccess = DataAccessService.AsDataModelAccess<ICompanyIncident>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(compIncident => compIncident.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                IEnumerable<ICompanyIncident> orderedDataModels;
                if (String.Equals(editingInfo.Field.PhysicalName, "VORGANG_NR", StringComparison.OrdinalIgnoreCase))
                {
					orderedDataModels = dataModels.OrderBy(compIncident => SortOrder.OrderByNumbering(compIncident.Number));
                    // Unlike the other lists, DisplayMember is set before the rows are written, so
                    // a failure while reading or writing them leaves it already changed.
                    editingInfo.DisplayMember = ColumnIdValue;
                }
                else
                {
                    // Ordering uses the default string comparer on Description, so the order
                    // follows the current culture.
                    orderedDataModels = dataModels.OrderBy(compIncident => compIncident.Description);
                    editingInfo.DisplayMember = ColumnNameValue;
                }
                foreach (var incident in orderedDataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = incident.Number;
                    dataRow[ColumnNameValue] = incident.Description;
                    dataRow[ColumnNumberValue] = incident.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyIncident");
            }
        }

        /// <summary>
        /// Same as the incident list, for company projects. PROJEKT_NR orders by the
        /// SortOrder.OrderByNumbering key of Number and shows Id; PROJEKT_BEZ orders by Description
        /// and shows Name. The rows are identical for both.
        /// </summary>
        private void MakeEditingInfoForProjekt(MultiIndexFieldEditingInfo editingInfo)
        {
            GuardEditingInfo(editingInfo);
            CreateDataTable(editingInfo.ListOfValues, IdNameNumberColumns);
            IDmsDataModelAccess<ICompanyProject> dataAccess = DataAccessService.AsDataModelAccess<ICompanyProject>();
            if (dataAccess != null)
            {
                var dataModels = dataAccess.Read(compProj => compProj.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                IEnumerable<ICompanyProject> orderedDataModels;
                if (String.Equals(editingInfo.Field.PhysicalName, "PROJEKT_NR", StringComparison.OrdinalIgnoreCase))
                {
					orderedDataModels = dataModels.OrderBy(compProject => SortOrder.OrderByNumbering(compProject.Number));
                    editingInfo.DisplayMember = ColumnIdValue;
                }
                else
                {
                    orderedDataModels = dataModels.OrderBy(compProject => compProject.Description);
                    editingInfo.DisplayMember = ColumnNameValue;
                }
                foreach (var project in orderedDataModels)
                {
                    DataRow dataRow = editingInfo.ListOfValues.Tables[0].NewRow();
                    dataRow[ColumnIdValue] = project.Number;
                    dataRow[ColumnNameValue] = project.Description;
                    dataRow[ColumnNumberValue] = project.ClientNumber;
                    editingInfo.ListOfValues.Tables[0].Rows.Add(dataRow);
                }
            }
            else
            {
                throw new DmsAppComponentsBusinessException("NO data-access for ICompanyProject");
            }
        }
		#endregion

		#region "FieldGroupPreparation"

        /// <summary>
        /// Makes a group holding only theField, with no GroupName. Used for the simple lists, cost
        /// centres and units, accounts, contract states and orders. For these, the other cells of
        /// the chosen row stay only in the field's DataObject.
        /// </summary>
        private MultiIndexValueFieldGroup CreateFieldGroupFromField(MultiIndexValueField theField,
                                                                    IReadOnlyDictionary<string, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }
            var data = new MultiIndexValueFieldGroup
                {
                    ValueFields = new List<MultiIndexValueField> { theField }
                };
            return data;
        }

        /// <summary>
        /// Groups an object field with its partner from the same pair, titled for example "Objekt
        /// 01". The partner is built fresh by GetDependentObjectField from the row in
        /// theField.DataObject. So choosing OBJEKT_01_ID yields OBJEKT_01_ID followed by
        /// OBJEKT_01_BEZ holding the row's Name. The partner is never taken from currentFieldList.
        /// </summary>
        private MultiIndexValueFieldGroup CreateObjectFieldGroupFromFieldWithDependingField(MultiIndexValueField theField,
                                                                                            IReadOnlyDictionary<string, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }
            var fieldGroup = new MultiIndexValueFieldGroup
                {
                    GroupName = GroupNameFromPhysicalName(theField.PhysicalName)
                };
            IList<MultiIndexValueField> resultingValueFields = new List<MultiIndexValueField>
                {
                    theField
                };

            MultiIndexValueField dependingField = GetDependentObjectField(theField, theField.DataObject);
            if (dependingField != null)
            {
                resultingValueFields.Add(dependingField);
            }
            // List<T> implements IReadOnlyCollection<T>, so this cast yields the list itself.
            fieldGroup.ValueFields = resultingValueFields as IReadOnlyCollection<MultiIndexValueField>;
            return fieldGroup;
        }

        /// <summary>
        /// Groups a chosen client under the title "Mandantendaten" with three hidden fields taken
        /// from its row. They follow the client field in this order: MANDANT_BEZ from Name,
        /// MANDANT_ID from Id and MANDANT_GRUPPE from Gruppe. Each is reused from currentFieldList
        /// when GetDependentField finds it there, otherwise created.
        /// </summary>
        private MultiIndexValueFieldGroup CreateClientFieldGroupFromFieldWithDependingFields(MultiIndexValueField theField,
                                                                                             IReadOnlyDictionary<string, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }
            var fieldGroup = new MultiIndexValueFieldGroup
                {
                    GroupName = "Mandantendaten"
                };
            IList<MultiIndexValueField> resultingValueFields = new List<MultiIndexValueField>
                {
                    theField
                };
            DataRow data = theField.DataObject;
            // The client field's own Value is replaced by the row's Nummer cell whatever it held
            // before, and becomes String.Empty with no row. Its ValueObject is left unchanged.
            theField.Value = GetStringValueForColumn(data, ColumnNumberValue);
            // Each column named in these three calls must exist in ClientDataColumns; a missing
            // one makes the row's indexer throw.
            AddOrUpdateDependentFieldFromData(data, "MANDANT_BEZ", "Mandantenbezeichnung", ColumnNameValue, currentFieldList, resultingValueFields, true);
            AddOrUpdateDependentFieldFromData(data, "MANDANT_ID", "Mandanten-ID", ColumnIdValue, currentFieldList, resultingValueFields, true);
            AddOrUpdateDependentFieldFromData(data, "MANDANT_GRUPPE", "Mandantengruppe", ColumnGroupNameValue, currentFieldList, resultingValueFields, true);
            fieldGroup.ValueFields = resultingValueFields as IReadOnlyCollection<MultiIndexValueField>;
            return fieldGroup;
        }

        /// <summary>
        /// Groups an incident field with its visible partner under the title "Vorgang". A
        /// VORGANG_NR field gains VORGANG_BEZ filled from Name; any other field gains VORGANG_NR
        /// filled from Id. The partner is taken from currentFieldList when GetDependentField finds
        /// it there, otherwise created.
        /// </summary>
        private MultiIndexValueFieldGroup CreateVorgangFieldGroupFromFieldWithDependingField(MultiIndexValueField theField,
                                                                                             IReadOnlyDictionary<string, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }
            var fieldGroup = new MultiIndexValueFieldGroup
                {
                    GroupName = "Vorgang"
                };
            IList<MultiIndexValueField> resultingValueFields = new List<MultiIndexValueField>
                {
                    theField
                };
            DataRow data = theField.DataObject;
            string dependentPhysicalName;
            string dependentDisplayName;
            string dependentColumnName;
            // Matching is case-insensitive, but only the two table keys reach this method, so the
            // else branch serves VORGANG_BEZ.
            if (String.Equals(theField.PhysicalName, "VORGANG_NR", StringComparison.OrdinalIgnoreCase))
            {
                dependentPhysicalName = "VORGANG_BEZ";
                dependentDisplayName = "Vorgang-Bez.";
                dependentColumnName = ColumnNameValue;

            }
            else
            {
                dependentPhysicalName = "VORGANG_NR";
                dependentDisplayName = "Vorgang-Nr.";
                dependentColumnName = ColumnIdValue;
            }
            // hidden keeps its default of false, so the partner stays visible, unlike the client
            // fields.
            AddOrUpdateDependentFieldFromData(data, dependentPhysicalName, dependentDisplayName, dependentColumnName, currentFieldList, resultingValueFields);
            fieldGroup.ValueFields = resultingValueFields as IReadOnlyCollection<MultiIndexValueField>;
            return fieldGroup;
        }

        /// <summary>
        /// Same as the incident group, for projects under the title "Projekt". PROJEKT_NR gains
        /// PROJEKT_BEZ from Name; PROJEKT_BEZ gains PROJEKT_NR from Id.
        /// </summary>
        private MultiIndexValueFieldGroup CreateProjektFieldGroupFromFieldWithDependingField(MultiIndexValueField theField,
                                                                                             IReadOnlyDictionary<string, MultiIndexValueField> currentFieldList)
        {
            if (theField == null)
            {
                throw new ArgumentNullException("theField", "NO field given!");
            }
            var fieldGroup = new MultiIndexValueFieldGroup
                {
                    GroupName = "Projekt"
                };
            IList<MultiIndexValueField> resultingValueFields = new List<MultiIndexValueField>
                {
                    theField
                };
            DataRow data = theField.DataObject;
            string dependentPhysicalName;
            string dependentDisplayName;
            string dependentColumnName;
            if (String.Equals(theField.PhysicalName, "PROJEKT_NR", StringComparison.OrdinalIgnoreCase))
            {
                dependentPhysicalName = "PROJEKT_BEZ";
                dependentDisplayName = "Projekt-Bez.";
                dependentColumnName = ColumnNameValue;

            }
            else
            {
                dependentPhysicalName = "PROJEKT_NR";
                dependentDisplayName = "Projekt-Nr.";
                dependentColumnName = ColumnIdValue;
            }
            // The partner text comes from the row written by MakeEditingInfoForProjekt, where Id
            // holds the project Number and Name its Description.
            AddOrUpdateDependentFieldFromData(data, dependentPhysicalName, dependentDisplayName, dependentColumnName, currentFieldList, resultingValueFields);
            fieldGroup.ValueFields = resultingValueFields as IReadOnlyCollection<MultiIndexValueField>;
            return fieldGroup;
        }

		#endregion
    }
}
