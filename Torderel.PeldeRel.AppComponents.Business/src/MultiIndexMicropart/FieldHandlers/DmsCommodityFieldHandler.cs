/*
 * Builds the article lookup list for an index dialog field and fills the companion hidden fields
 * once an article is picked. GetInitialEditingInfo reads every company article through the data
 * access service and writes them into one table of the editing info's data set, with id, name and
 * number columns. The rows are ordered by number or by name, depending on which field is being
 * edited, and the display column is set from that field's physical name. GetValueFieldGroup then
 * builds a replacing group from the current field: picking by number adds hidden name and id
 * fields, and picking by name adds hidden number and id fields. Companion values are read from the
 * chosen row by column name, so the table's column names and those in the mapping must stay
 * identical.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    /// <summary>
    /// DmsCommodityFieldHandler - MultiIndexFieldHandler for MultiIndexDialog
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "IMHO ok fest")]
    public sealed class DmsCommodityFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        #region fields
        /// <summary>
        /// Serves both as the data set table name and as the group name of every returned field
        /// group.
        /// </summary>
        private const string TableName = "CommodityTable";
        /// <summary>
        /// These three column names are used as DataTable columns, as keys into the selected row's
        /// DataObject and as DisplayName of newly created hidden fields, so one spelling must hold
        /// for all three uses.
        /// </summary>
        private const string ColumnCommodityId = "ArtikelId";
        private const string ColumnCommodityNumber = "Artikel-Nr.";
        private const string ColumnCommodityName = "Artikel-Bez.";
        /// <summary>
        /// Physical field names: number and name each select a sort order and a strategy, while the
        /// id field only ever appears as a dependent field.
        /// </summary>
        private const string FieldCommodityNumber = "ARTIKEL_NR";
        private const string FieldCommodityName = "ARTIKEL_BEZ";
        private const string FieldCommodityId = "ARTIKEL_ID";

        /// <summary>
        /// Filled on first access of the mapping property and reused afterwards.
        /// </summary>
        private Dictionary<string, string> _physicalNameToColumnNameMapping;
        #endregion

        #region properties
        private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping
        {
            get
            {
                // The dictionary is built on first read and then returned as is; looking up a
                // physical name that is not one of the three keys throws KeyNotFoundException.
                return this._physicalNameToColumnNameMapping ?? (this._physicalNameToColumnNameMapping = new Dictionary<string, string> 
                                                                                                              { 
                                                                                                                  { FieldCommodityNumber, ColumnCommodityNumber }, 
                                                                                                                  { FieldCommodityName, ColumnCommodityName }, 
                                                                                                                  { FieldCommodityId, ColumnCommodityId }
                                                                                                              });
            }
        }
        #endregion

        #region methods
        #region public methods
        /// <summary>
        /// GetInitialEditingInfo methode
        /// </summary>
        /// <param name="editingInfo">MultiIndexFieldEditingInfo object</param>
        /// <param name="valueFields">IReadOnlyDictionary with string key and MultiIndexValueField value </param>
        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Must run before the scope is opened, because the scope arguments dereference
            // editingInfo.Field.
            GuardEditingInfo(editingInfo);

            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.CommodityGetInitialEditingInfo,
                                                       editingInfo.Field.PhysicalName,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                // not used parameter 'valueFields',  by design!
                FillCommodityData(editingInfo);
                // Maps the edited field to the column the list shows, e.g. ARTIKEL_NR gives
                // "Artikel-Nr."; an unmapped field name throws here, after the list has already
                // been filled.
                editingInfo.DisplayMember = this.PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];
                scope.RecordInformation("editing info OK");
            }
        }

        /// <summary>
        /// GetValueFieldGroup methode
        /// </summary>
        /// <param name="currentField">current MultiIndexValueField</param>
        /// <param name="valueFields">IReadOnlyDictionary with string key and MultiIndexValueField value </param>
        /// <returns>Returns an object of type <see cref="MultiIndexValueFieldGroup"/></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "IMHO ok fest")]
        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Checked first because the trace scope reads currentField.PhysicalName.
            GuardCurrentField(currentField);

            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.CommodityGetValueFieldGroup,
                                                       currentField.PhysicalName,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                // go to the right implementation
                var newFieldGroup = this.CreateNewFieldGroup(currentField, valueFields);   // this group will replace all others.

                // Only the number and name fields get dependent fields; ARTIKEL_ID and any other
                // name fall through to the default branch.
                switch (currentField.PhysicalName)
                {
                    case FieldCommodityNumber:
                        this.ExecuteCommodityNumberStrategy(currentField, newFieldGroup, valueFields);
                        break;

                    case FieldCommodityName:
                        this.ExecuteCommodityNameStrategy(currentField, newFieldGroup, valueFields);
                        break;

                    default:
                        // The group is still returned, holding just the current field and still
                        // marked to replace existing groups.
                        scope.RecordInformation("ERROR: no strategy for this field", currentField.PhysicalName);
                        break;
                }

                return newFieldGroup;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// FillCommodityData methode
        /// </summary>
        /// <param name="editingInfo">MultiIndexFieldEditingInfo object</param>
        private void FillCommodityData(MultiIndexFieldEditingInfo editingInfo)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.FillCommodityData,
                                                       null,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                try
                {
                    // A null result is turned into an ArgumentException, which the catch below
                    // logs and then rethrows or wraps.
                    IDmsDataModelAccess<ICompanyCommodity> dataAccessCommodity = DataAccessService.AsDataModelAccess<ICompanyCommodity>(null);
                    if (dataAccessCommodity == null)
                    {
                        throw new ArgumentException("commodity-data-access is <null>!");
                    }

                    var commodities = dataAccessCommodity.Read();

                    // Clearing empties earlier tables and an existing article table is removed, so
                    // a repeated call does not fail when adding a table whose name already exists.
                    editingInfo.ListOfValues.Clear();
                    if (editingInfo.ListOfValues.Tables.Contains(TableName))
                    {
                        editingInfo.ListOfValues.Tables.Remove(TableName);
                    }
                    editingInfo.ListOfValues.Tables.Add(TableName);
                    // The columns are added without a type, so they default to string, and the id,
                    // name and number values are converted to strings when assigned.
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnCommodityId);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnCommodityName);
                    editingInfo.ListOfValues.Tables[TableName].Columns.Add(ColumnCommodityNumber);

                    // The ordering is lazy and runs as this loop enumerates; OrderBy is stable, so
                    // articles with equal keys keep the order in which Read returned them.
                    foreach (var commodity in this.GetSortedCompanyCommodities(editingInfo, commodities))
                    {
                        var dataRow = editingInfo.ListOfValues.Tables[TableName].NewRow();

                        dataRow[ColumnCommodityId] = commodity.Identifier;
                        dataRow[ColumnCommodityName] = commodity.Description;
                        dataRow[ColumnCommodityNumber] = commodity.Number;

                        editingInfo.ListOfValues.Tables[TableName].Rows.Add(dataRow);
                    }

                    // Set only after every row has been added; if reading or filling throws,
                    // ListSet keeps its earlier value.
                    editingInfo.ListSet = true;

                    scope.RecordInformation("commodity dataset created");
                }
                catch (Exception e)
                {
                    // Exceptions classed as system exceptions propagate unchanged and without
                    // being logged.
                    if (e.IsSystemException())
                    {
                        throw;
                    }

                    // log(Error) -> throw
                    DmsRecorder.RecordError(Reasons.ShortError, CorporateFieldHandlersModule.FillCommodityData, TraceCategory.Microparts, e);
                    // After logging, business exceptions are rethrown as they are; every other
                    // exception is wrapped, with the original kept as inner exception.
                    if (e.IsOfType<DmsAppComponentsBusinessException>())
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("Error first level: commodity", e);
                }
            }
        }

        /// <summary>
        /// CreateNewFieldGroup methode
        /// </summary>
        /// <param name="currentField">current MultiIndexValueField</param>
        /// <param name="valueFields">IReadOnlyDictionary with string key and MultiIndexValueField value </param>
        /// <returns>Returns an MultiIndexValueFieldGroup object </returns>
        private MultiIndexValueFieldGroup CreateNewFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            GuardCurrentField(currentField);

            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.CreateNewFieldCommodityGroup,
                                                       currentField.PhysicalName,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                // The group starts with the current field and a concrete List, so the ICollection
                // cast in AddDependentField succeeds and the dependent fields can be appended
                // after it.
                return new MultiIndexValueFieldGroup { GroupName = TableName, ValueFields = new List<MultiIndexValueField>() { currentField }, ReplaceExistingGroup = true };
            }
        }

        /// <summary>
        /// AddDependentField methode
        /// </summary>
        /// <param name="physicalFieldName">physical field name</param>
        /// <param name="columnName">column name</param>
        /// <param name="currentField">the current MultiIndexValueField</param>
        /// <param name="fieldGroup">MultiIndexValueFieldGroup</param>
        /// <param name="valueFields">IReadOnlyDictionary with string key and MultiIndexValueField value </param>
        private void AddDependentField(string physicalFieldName, string columnName, MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            // Only currentField is checked here; the other arguments are validated inside the
            // scope below, each with its own ArgumentException.
            GuardCurrentField(currentField);

            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.AddDependentCommodityField,
                                                       physicalFieldName,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                if (string.IsNullOrWhiteSpace(physicalFieldName))
                {
                    throw new ArgumentException("physical field name is <<null>> or empty");
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    throw new ArgumentException("column name is <<null>> or empty");
                }

                if (fieldGroup == null)
                {
                    throw new ArgumentException("field group is <<null>>");
                }

                // ValueFields is cast because the field list has to be extended in place; a group
                // whose list does not implement ICollection is rejected.
                var fieldsCollection = fieldGroup.ValueFields as ICollection<MultiIndexValueField>;
                if (fieldsCollection == null)
                {
                    throw new ArgumentException("value-fields-collection NOT modifiable");
                }

                // When no field comes back, a new hidden field is created, with the column name as
                // its display name.
                var dependentField = this.GetDependentField(physicalFieldName, valueFields);

                if (dependentField == null)
                {
                    dependentField = new MultiIndexValueField();
                    dependentField.Hidden = true;
                    dependentField.PhysicalName = physicalFieldName;
                    dependentField.DisplayName = columnName;

                    scope.RecordInformation(string.Format("field created : '{0}'", physicalFieldName));
                }

                // A null ValueObject is replaced with an empty string, so the ToString call in the
                // marker check below cannot throw.
                if (dependentField.ValueObject == null)
                {
                    dependentField.ValueObject = string.Empty;
                }

                // The marker text '< leeren >' takes priority over the selection: both values are
                // emptied even if a row is chosen.
                if (dependentField.ValueObject.ToString() == "< leeren >")
                {
                    dependentField.ValueObject = string.Empty;
                    dependentField.Value = string.Empty;
                }
                else if (currentField.DataObject != null)
                {
                    // Copies the matching column of the chosen row, e.g. picking by number with
                    // columnName "Artikel-Bez." stores the article's description in the hidden
                    // name field.
                    dependentField.ValueObject = currentField.DataObject[columnName].ToString();
                    dependentField.Value = currentField.DataObject[columnName].ToString();
                }
                else
                {
                    // With no chosen row, both values are reset, so no value from an earlier
                    // selection remains.
                    dependentField.ValueObject = string.Empty;
                    dependentField.Value = string.Empty;
                }

                // Fields are appended in call order, so the group ends up as the current field
                // followed by the dependents added by the strategy.
                fieldsCollection.Add(dependentField);
            }
        }

        /// <summary>
        /// ExecuteCommodityNumberStrategy methode
        /// </summary>
        /// <param name="currentField">the current MultiIndexValueField</param>
        /// <param name="fieldGroup">MultiIndexValueFieldGroup</param>
        /// <param name="valueFields">IReadOnlyDictionary with string key and MultiIndexValueField value </param>
        private void ExecuteCommodityNumberStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.ExecuteCommodityNumberStrategy,
                                                       fieldGroup.GroupName,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                // Results in a group of number, name and id fields, in that order.
                this.AddDependentField(FieldCommodityName, ColumnCommodityName, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldCommodityId, ColumnCommodityId, currentField, fieldGroup, valueFields);

                scope.RecordInformation("dependent fields added for CommodityNumber strategy");
            }
        }

        /// <summary>
        /// ExecuteCommodityNameStrategy methode
        /// </summary>
        /// <param name="currentField">the current MultiIndexValueField</param>
        /// <param name="fieldGroup">MultiIndexValueFieldGroup</param>
        /// <param name="valueFields">IReadOnlyDictionary with string key and MultiIndexValueField value </param>
        private void ExecuteCommodityNameStrategy(MultiIndexValueField currentField, MultiIndexValueFieldGroup fieldGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Trace,
                                                       CorporateFieldHandlersModule.ExecuteCommodityNameStrategy,
                                                       fieldGroup.GroupName,
                                                       TraceCategory.Microparts,
                                                       this))
            {
                // Results in a group of name, number and id fields, in that order.
                this.AddDependentField(FieldCommodityNumber, ColumnCommodityNumber, currentField, fieldGroup, valueFields);
                this.AddDependentField(FieldCommodityId, ColumnCommodityId, currentField, fieldGroup, valueFields);

                scope.RecordInformation("dependent fields added for CommodityName strategy");
            }
        }

        /// <summary>
        /// GetSortedCompanyCommodities methode
        /// </summary>
        /// <param name="editingInfo">MultiIndexFieldEditingInfo object</param>
        /// <param name="commodities">IEnumerable of ICompanyCommodity objects</param>
        /// <returns>Returns an IEnumerable of ICompanyCommodity objects</returns>
        private IEnumerable<ICompanyCommodity> GetSortedCompanyCommodities(MultiIndexFieldEditingInfo editingInfo, IEnumerable<ICompanyCommodity> commodities)
        {
            // The sort follows the edited field, matching the display column chosen in
            // GetInitialEditingInfo; for the id field the articles keep the order returned by
            // Read.
            switch (editingInfo.Field.PhysicalName)
            {
                case FieldCommodityNumber:
                    // Sorts with the default comparer for the Number type.
                    return commodities.OrderBy(t => t.Number);

                case FieldCommodityName:
                    // Sorts with the default comparer for the Description type.
                    return commodities.OrderBy(t => t.Description);

                default:
                    return commodities;
            }
        }
        #endregion
        #endregion
    }
}
