/*
 * Fills an archive field's pick list in the indexing dialog from a lookup query.
 * GetInitialEditingInfo resolves the current archive name from the dialog state handler (or a
 * fixed default), fetches that archive's field definitions through a lazily obtained provider, and
 * finds the definition whose name matches the field's physical name ignoring case. If that
 * definition has a lookup query and a result column, the query is run and each returned document's
 * value for that column becomes one row of a single string table in the editing info's
 * ListOfValues. Each field forms its own value group, and non-system failures are logged and
 * surfaced as business exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
    public sealed class DmsLookupTableFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
    {
        /// <summary>
        /// Used as the archive name whenever no multi-index state handler is registered on the work
        /// item.
        /// </summary>
        private const String DefaultArchiveName = "I_ARCHIV";
        /// <summary>
        /// Name given to the one table that CreateDataTable places in the pick-list data set.
        /// </summary>
        private const String LookupTableName = "LookupTable";

        /// <summary>
        /// Cached provider; filled on first use by DdcFieldsProvider.
        /// </summary>
        private IDdcFieldCollectionProvider _ddcFieldsProvider;

        #region IMultiIndexFieldHandler-Members

        public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo,
                                          IReadOnlyDictionary<String, MultiIndexValueField> valueFields)
        {
            GuardEditingInfo(editingInfo);

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Diagnostics,
                OpCodes.MultiIndexDialog.FieldHandlersModule.LookupTableGetInitialEditingInfo,
                editingInfo.Field.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    IDdcField ddcField = GetDdcFieldForMultiIndexField(editingInfo.Field);

                    // A null result means no field definition of the current archive has this
                    // physical name; it is turned into a business exception, which the catch block
                    // logs and rethrows as is.
                    if (ddcField != null)
                    {
                        scope.RecordInformation("DDC-field OK ({0})", ddcField.LookupTableDef);

                        GetEditingInfoFromLookupTable(editingInfo, ddcField);

                        scope.RecordInformation("data OK");
                    }
                    else
                    {
                        throw new DmsAppComponentsBusinessException("NO DDC-field (<null>)");
                    }
                }
                catch (Exception ex)
                {
                    // System exceptions pass through unlogged; other failures are logged, business
                    // exceptions are rethrown unchanged, and anything else is wrapped so callers
                    // see a single business exception type.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.ToFix, OpCodes.MultiIndexDialog.FieldHandlersModule.LookupTableGetInitialEditingInfo, TraceCategory.Microparts, ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (Lookup-table)", ex);
                }
            }
        }

        public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField,
                                                            IReadOnlyDictionary<String, MultiIndexValueField>
                                                                valueFields)
        {
            GuardCurrentField(currentField);

            MultiIndexValueFieldGroup result;

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Diagnostics,
                OpCodes.MultiIndexDialog.FieldHandlersModule.LookupTableGetValueFieldGroup,
                currentField.PhysicalName, TraceCategory.Microparts, this))
            {
                try
                {
                    // The group holds only the current field, so a lookup field is never grouped
                    // with other fields.
                    result = new MultiIndexValueFieldGroup
                    {
                        ValueFields = new List<MultiIndexValueField>
                                      {
                                          currentField
                                      }
                    };
                }
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.ToFix, OpCodes.MultiIndexDialog.FieldHandlersModule.LookupTableGetValueFieldGroup, TraceCategory.Microparts, ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
                    {
                        throw;
                    }

                    throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (Lookup-table)", ex);
                }
            }

            return result;
        }

        #endregion

        private IDdcFieldCollectionProvider DdcFieldsProvider
        {
            get
            {
                // A null service result is not cached as found, so the next access asks the
                // service provider again.
                if (_ddcFieldsProvider == null)
                {
                    _ddcFieldsProvider = DmsServiceProvider.GetService<IDdcFieldCollectionProvider>();
                }

                return _ddcFieldsProvider;
            }
        }

        private IDdcField GetDdcFieldForMultiIndexField(MultiIndexField multiIndexField)
        {
            IDdcField result;

            if (multiIndexField == null)
            {
                throw new ArgumentNullException("multiIndexField", "NO multiIndexField given!");
            }

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Diagnostics,
                OpCodes.MultiIndexDialog.FieldHandlersModule.LookupTableGetDdcFieldForMultiIndexField,
                multiIndexField.PhysicalName, TraceCategory.Microparts, this))
            {
                var currentArchiveName = GetCurrentArchiveName();

                scope.RecordInformation(currentArchiveName);

                IEnumerable<IDdcField> fields = DdcFieldsProvider.GetFieldCollection(currentArchiveName);

                // A null collection means the provider knows no fields for this archive and is
                // treated as an error, while an empty collection just yields a null result.
                if (fields != null)
                {
                    // Matching ignores case; if two definitions share the name, SingleOrDefault
                    // throws InvalidOperationException instead of picking one.
                    result = fields.SingleOrDefault(field => String.Equals(field.Name, multiIndexField.PhysicalName,
                                                                           StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    String exMsg = String.Format(CultureInfo.CurrentCulture,
                        "ERROR: NO DDC-fields for '{0}'", currentArchiveName);
                    scope.RecordInformation(exMsg);

                    throw new DmsAppComponentsBusinessException(exMsg);
                }
            }

            return result;
        }

        private String GetCurrentArchiveName()
        {
            String result;

            var stateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>();

            // Without a state handler there is no request data to read, so the fixed default
            // archive name is used.
            if (stateHandler != null)
            {
                result = stateHandler.RequestData.ArchiveName;
            }
            else
            {
                result = DefaultArchiveName;
            }

            return result;
        }

        private void GetEditingInfoFromLookupTable(MultiIndexFieldEditingInfo editingInfo, IDdcField ddcField)
        {
            if (editingInfo == null)
            {
                throw new ArgumentNullException("editingInfo", "NO editingInfo given!");
            }

            if (ddcField == null)
            {
                throw new ArgumentNullException("ddcField", "NO ddcField given!");
            }

            // If the field has no lookup table, or its query or result column is null or empty,
            // the method returns without touching editingInfo, leaving the pick list unset.
            if (ddcField.HasLookupTable && !String.IsNullOrEmpty(ddcField.LookupTableDef) &&
                !String.IsNullOrEmpty(ddcField.LookupTableField))
            {
                var saperionApplicationContract = DmsServiceProvider.GetService<ISaperionApplication>();

                if (saperionApplicationContract != null)
                {
                    // The result set is disposed when the using block ends, after all rows have
                    // been copied.
                    using (var docs = saperionApplicationContract.SelectSql(ddcField.LookupTableDef, null))
                    {
                        int numDocs = docs.Count;
                        int idx = 0;

                        // Building the table first replaces any tables left in ListOfValues, so
                        // Tables[0] below is always the fresh lookup table with its one string
                        // column.
                        CreateDataTable(editingInfo.ListOfValues, new[]
                                                                  {
                                                                      ddcField.LookupTableField
                                                                  });

                        // The loop is bounded by the count read before iterating rather than by a
                        // cursor end check; First positions the cursor and Next advances it once
                        // per pass. For example, a count of 3 gives three passes and up to three
                        // rows.
                        docs.First();

                        while (idx < numDocs)
                        {
                            IDocument docIter = docs.Document;

                            // A null document adds no row, but the cursor and counter still
                            // advance, so the loop still ends after numDocs passes.
                            if (docIter != null)
                            {
                                String value = docIter.GetProperty(ddcField.LookupTableField);

                                DataRow lookupTableRow = editingInfo.ListOfValues.Tables[0].NewRow();
                                lookupTableRow[ddcField.LookupTableField] = value;
                                editingInfo.ListOfValues.Tables[0].Rows.Add(lookupTableRow);
                            }

                            docs.Next();
                            idx++;
                        }

                        // The display member names the same column the rows were filled into, so
                        // the list shows the lookup values directly.
                        editingInfo.ListSet = true;
                        editingInfo.DisplayMember = ddcField.LookupTableField;
                    }
                }
                else
                {
                    throw new DmsBusinessException("Saperion-application is <null>!");
                }
            }
        }

        private void CreateDataTable(DataSet dataSet, String[] dataColumns)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet", "NO dataSet given!");
            }

            // Both a null and an empty array raise ArgumentNullException.
            if (dataColumns == null || dataColumns.Length == 0)
            {
                throw new ArgumentNullException("dataColumns", "NO dataColumns given!");
            }

            if (dataSet.Tables.Count > 0)
            {
                dataSet.Tables.Clear();
            }

            dataSet.Tables.Add(LookupTableName);

            foreach (var dataColumn in dataColumns)
            {
                dataSet.Tables[0].Columns.Add(dataColumn, typeof(String));
            }
        }
    }
}
