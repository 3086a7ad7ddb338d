/*
 * Builds dropdown tables of clients, orders and case files for an index mask, and once a row is
 * picked, turns that pick into a group of dependent index fields. GetInitialEditingInfo runs per
 * field: Initialize reads the field's physical name, creates one matching table in the editing
 * info's ListOfValues and fills it from cached entity reads, narrowed to a client when the mask
 * already holds MANDANT_ID. GetValueFieldGroup starts a group holding only the picked field. A
 * dispatch dictionary then rebuilds that group into the client, order or case file dependents plus
 * the company fields, after which system-only fields are hidden and the list is sorted with hidden
 * ones last. Name lists, mappings, data accesses and entity reads are all created lazily on first
 * use and then kept in fields for the lifetime of the handler instance.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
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
  using Torderel.PeldeRel.Shared.Interfaces.Services;
  using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
  using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

  /// <summary>
  /// Erstellt die Ergebnisgruppe zu den Masken-Basisfeldern "Mandantennummer, Auftragsnummer und Aktenzeichen".
  /// </summary>
  public sealed partial class DmsCasefileClientOrderFieldHandler : DmsBaseFieldHandler, IMultiIndexFieldHandler
  {

    #region private fields

    /// <summary>
    /// The data access for the client-entitiy.
    /// </summary>
    private IDmsDataModelAccess<IClient> _dataAccessClient;

    /// <summary>
    /// The data access for the order-entity.
    /// </summary>
    private IDmsDataModelAccess<IOrder> _dataAccessOrder;

    /// <summary>
    /// The data access for the casefile-entity.
    /// </summary>
    private IDmsDataModelAccess<ICaseFile> _dataAccessCasefile;

    /// <summary>
    /// The <see cref="ISysTorderel"/> used to get the dms-scenario.
    /// </summary>
    private ISysTorderel _systTorderel;

    /// <summary>
    /// Caching for all clients.
    /// <para>
    /// Wird zwingend für den "normalen" DMS-Index-Dialog benötigt,
    /// da der Listen-Manager die Tabellen so lange wie möglich cachen will.
    /// D.h., auch geschriebene Aktualisierungen sind innerhalb einer Session nicht sichtbar!!!
    /// </para>
    /// </summary>
    private IEnumerable<IClient> _clients;

    /// <summary>
    /// Caching for all orders.
    /// <para>
    /// Wird zwingend für den "normalen" DMS-Index-Dialog benötigt,
    /// da der Listen-Manager die Tabellen so lange wie möglich cachen will.
    /// D.h., auch geschriebene Aktualisierungen sind innerhalb einer Session nicht sichtbar!!!
    /// </para>
    /// </summary>
    private IEnumerable<IOrder> _orders;

    /// <summary>
    /// Caching for all casefiles.
    /// <para>
    /// Wird zwingend für den "normalen" DMS-Index-Dialog benötigt,
    /// da der Listen-Manager die Tabellen so lange wie möglich cachen will.
    /// D.h., auch geschriebene Aktualisierungen sind innerhalb einer Session nicht sichtbar!!!
    /// </para>
    /// </summary>
    private IEnumerable<ICaseFile> _caseFiles;

    /// <summary>
    /// Static Mapping.
    /// </summary>
    private Dictionary<string, string> _fieldToGroupNameMapping;

    /// <summary>
    /// Static Mapping.
    /// </summary>
    private Dictionary<string, string> _physicalNameToColumnNameMapping;

    /// <summary>
    /// Static Mapping.
    /// </summary>
    private Dictionary<string, string> _physicalNameToDisplayNameMapping;

    /// <summary>
    /// Dictionary with a field to action-Mapping. Depends on a valid "DmsGroupName".
    /// For standard-avaliable new-dialog-fields to restore the hidden original-fields.
    /// </summary>
    private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
      _dependentFieldsAction;

    /// <summary>
    /// The <see cref="IConfigurationService"/> used to get the dms-scenario.
    /// </summary>
    private IConfigurationService _configurationService;

    /// <summary>
    /// Collection of PhysicalNames for the cosresponding MultiIndexValueFields of the selected client.
    /// </summary>
    private IEnumerable<string> _dependentFieldsForClient;

    /// <summary>
    /// Collection of PhysicalNames for the cosresponding MultiIndexValueFields of the selected order.
    /// </summary>
    private IEnumerable<string> _dependentFieldsForOrder;

    /// <summary>
    /// Collection of PhysicalNames for the cosresponding MultiIndexValueFields of the selected casefile.
    /// </summary>
    private IEnumerable<string> _dependentFieldsForCasefile;

    /// <summary>
    /// Dependent-fields for the current dms-scenario.
    /// </summary>
    private IEnumerable<string> _dependantFields;

    /// <summary>
    /// Fields which are not visible in the index masks.
    /// </summary>
    private IEnumerable<string> _invisibleFields;

    #endregion

    /// <summary>
    /// Retrieves the initial datatable-values.
    /// </summary>
    /// <param name="editingInfo">Editing infos for this list.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // The guard runs before the recorder scope is opened because that scope already reads
      // editingInfo.Field.PhysicalName.
      GuardEditingInfo(editingInfo);

      // The scope ties every information entry below to the field's physical name, and the using
      // block disposes it even when Initialize throws.
      using (
        IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                           Reasons.Start,
                                           OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerGetInitialEditingInfo,
                                           editingInfo.Field.PhysicalName))
      {
        // Initialize creates and fills at most one table, chosen by which of the client, order or
        // case file name lists holds the field's physical name; a name in none of them gets no
        // table at all.
        Initialize(editingInfo, valueFields);

        // ListSet is set whether or not Initialize found a matching list, so the flag does not by
        // itself mean a table exists.
        editingInfo.ListSet = true;
        // The mapping is read with the indexer, so a physical name without an entry throws
        // KeyNotFoundException here; for example MANDANT_BEZ yields "Mandantenbezeichnung", the
        // same column name InitializeClientTable created, so the dropdown shows that column of
        // each row.
        editingInfo.DisplayMember = this.PhysicalNameToColumnNameMapping[editingInfo.Field.PhysicalName];

        // Reached only when the table was built and the display member was found without an
        // exception.
        recorderScope.RecordInformation("lists from data-access!");
      }
    }

    /// <summary>
    /// Gets the value field group.
    /// </summary>
    /// <param name="currentField">The current field.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    /// <returns>A valid MultiIndexValueFieldGroup.</returns>
    public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // This check comes before the recorder scope, because the scope reads
      // currentField.PhysicalName.
      GuardCurrentField(currentField);

      // Declared outside the using block so that the group can be returned after the scope has
      // been disposed.
      MultiIndexValueFieldGroup resultGroup;

      using (
        IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                           Reasons.Start,
                                           OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderGetValueFieldGroup,
                                           currentField.PhysicalName))
      {
        recorderScope.RecordInformation("Reading fieldgroup.");
        // The starting group holds only currentField, in a List, and its GroupName comes from
        // FieldToGroupNameMapping, or "<keine Angabe>" for a name that is not mapped.
        resultGroup = ResultValueFieldGroupFromCurrentField(currentField);

        // Only a non-null group is extended; a null group is recorded as an error and turned into
        // a business exception below.
        if (resultGroup != null)
        {
          recorderScope.RecordInformation("Fieldgroup received. Adding dependent fields.");
          // For a name with an entry in DependentFieldsAction, this empties the group and refills
          // it. The refilled group holds the dependent fields built from the picked row, followed
          // by the company fields, so the picked field object itself may no longer be in it.
          AddDependentFieldsToGroup(resultGroup, valueFields);

          recorderScope.RecordInformation("Disabling system-only fields.");
          // Hiding has to run before sorting, because the sort key is the Hidden flag; hiding
          // after the sort would leave system-only fields scattered among the visible ones.
          DisableInvisibleFields(resultGroup);

          recorderScope.RecordInformation("Sorting fields in resultview.");
          // Sorts in place so that the same collection instance held by resultGroup is what the
          // caller gets back.
          OrderFieldGroupValueFields(resultGroup);
        }
        else
        {
          // The message names the physical name so that the recorder entry and the exception point
          // to the field that failed.
          string errorMessage = string.Format(
            CultureInfo.CurrentCulture,
            "value-field-group is <null> for {0}",
            currentField.PhysicalName);

          // The error is recorded before the throw, so the failure shows up in the recorder even
          // if a caller later swallows the exception.
          DmsRecorder.RecordError(
            Reasons.Failure,
            OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderGetValueFieldGroup,
            errorMessage);

          // Thrown inside the using block, so the scope is disposed on the way out.
          throw new DmsAppComponentsBusinessException(errorMessage);
        }
      }

      // At this point the group holds the rebuilt, hidden-marked and sorted field list.
      return resultGroup;
    }
    #region Private methods

    /// <summary>
    /// valueFields holds the fields already present on the mask, keyed by physical name; here it is
    /// only used to detect and read a client that has already been chosen.
    /// </summary>
    private void Initialize(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // A separate scope gives table creation its own recorder operation code, nested under the
      // scope opened by GetInitialEditingInfo.
      using (
        IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                           Reasons.Start,
                                           OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerInitialize,
                                           editingInfo.Field.PhysicalName))
      {
        // The try covers both creating the tables and reading entities, so data access failures
        // end up in the catch below and are wrapped there.
        try
        {
          recorderScope.RecordInformation("Entering Initialization.");

          // DependentFieldsClient is built once and holds MANDANT_ID, MANDANT_BEZ, MANDANT_NR and
          // MANDANT_GRUPPE. The client, order and case file lists share no name, so at most one of
          // the three branches runs for a field.
          if (DependentFieldsClient.Contains(editingInfo.Field.PhysicalName))
          {
            recorderScope.RecordInformation("Client selected - initializing client table");
            // The table must exist before FillClientData. Fill looks it up by name, and a DataSet
            // returns null for a table name it does not know, so NewRow would then fail with a
            // NullReferenceException.
            InitializeClientTable(editingInfo);

            recorderScope.RecordInformation("Initializing client data.");
            // Client lists are never narrowed; every client from the cached read is offered.
            FillClientData(editingInfo);
          }
          else if (DependentFieldsOrder.Contains(editingInfo.Field.PhysicalName))
          {
            recorderScope.RecordInformation("Order selected - initializing order table.");
            // The order table is created first for the same reason as the client table: the fill
            // methods look it up by name.
            InitializeOrderTable(editingInfo);

            recorderScope.RecordInformation("Checking if a client is already selected.");
            // True when any key in valueFields equals one of the four client physical names and
            // MANDANT_ID holds a non-empty value. The key comparison is string.Equals, which is
            // ordinal and case-sensitive.
            bool clientSelected = valueFields.Keys.Any(x => DependentFieldsClient.Any(x.Equals))
                                  && valueFields.TryGetValue("MANDANT_ID", out MultiIndexValueField selectedClient)
                                  && !string.IsNullOrEmpty(selectedClient?.Value);
            if (clientSelected)
            {
              recorderScope.RecordInformation("Client already selected - filtering order-data by client id.");
              // The filter always takes its value from the MANDANT_ID field, whichever client name
              // made clientSelected true.
              if (valueFields.TryGetValue("MANDANT_ID", out MultiIndexValueField clientField))
              {
                recorderScope.RecordInformation($"Client-Id = '{clientField.Value}'");
                // Only orders whose Client.Identifier equals this value exactly are added to the
                // table.
                FillOrderDataByClientId(editingInfo, clientField.Value);
              }
            }
            else
            {
              recorderScope.RecordInformation("No Client pre-selected - reading full order table.");
              // With no client on the mask, every cached order is offered.
              FillOrderData(editingInfo);
            }
          }
          else if (DependentFieldsCaseFile.Contains(editingInfo.Field.PhysicalName))
          {
            recorderScope.RecordInformation("Casefile selected - initializing casefile table.");
            // The case file table gets four columns, including the GUID column that later database
            // lookups read back from the picked row.
            InitializeCasefileTable(editingInfo);

            recorderScope.RecordInformation("Checking if a client is already selected.");
            // This uses the same client test as the order branch: a client physical name among
            // the keys of valueFields and a non-empty MANDANT_ID value.
            bool clientSelected = valueFields.Keys.Any(x => DependentFieldsClient.Any(x.Equals))
                                  && valueFields.TryGetValue("MANDANT_ID", out MultiIndexValueField selectedClient)
                                  && !string.IsNullOrEmpty(selectedClient?.Value);
            if (clientSelected)
            {
              recorderScope.RecordInformation("Client already selected - filtering casefile-data by client id.");
              // As in the order branch, the filter value comes only from MANDANT_ID.
              if (valueFields.TryGetValue("MANDANT_ID", out MultiIndexValueField clientField))
              {
                recorderScope.RecordInformation($"Client-Id = '{clientField.Value}'");
                // Only case files whose Client.Identifier equals this value exactly are added to
                // the table.
                FillCaseFileDataByClientId(editingInfo, clientField.Value);
              }
            }
            else
            {
              recorderScope.RecordInformation("No Client pre-selected - reading full casefile table.");
              // With no client on the mask, every cached case file is offered.
              FillCaseFileData(editingInfo);
            }
          }
        }
        catch (Exception exception)
        {
          // Exceptions that IsSystemException accepts are rethrown with a bare throw, which keeps
          // their stack trace, and are not recorded here.
          if (exception.IsSystemException())
          {
            throw;
          }

          // Every other failure is recorded once at this point, before it is either passed on or
          // wrapped.
          DmsRecorder.RecordError(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerInitialize,
            exception);

          // Business exceptions pass through unchanged, so a caller sees the original message
          // instead of a second layer of wrapping.
          if (exception.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }

          // Any other exception is wrapped, and kept as the inner exception so its details
          // survive.
          throw new DmsAppComponentsBusinessException("Error initializing tables for the field-handler!", exception);
        }
      }
    }

    /// <summary>
    /// Creates the corresponding tables in the <see cref="MultiIndexFieldEditingInfo.ListOfValues"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    private void InitializeClientTable(MultiIndexFieldEditingInfo editingInfo)
    {
      // Tables.Add(string) creates an empty table with that name. Adding a second table with the
      // same name to one DataSet throws DuplicateNameException, so each editing info can receive
      // the client table only once.
      editingInfo.ListOfValues.Tables.Add(Constants.Client.TableInformation.TableName);
      // Columns added by name alone are string columns. These names must match what
      // PhysicalNameToColumnNameMapping returns, because both the display member and the later
      // reads through DataObject[columnName] depend on them.
      editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Columns.Add(Constants.Client.TableInformation.NumberColumn);
      editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Columns.Add(Constants.Client.TableInformation.NameColumn);
      // The id column "Mandanten-Id" is what the MANDANT_ID field later takes its value from.
      // AddDependentCompanyFields then uses that value to find the client when no order number is
      // present.
      editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Columns.Add(Constants.Client.TableInformation.IdColumn);
      // The group column is filled but has no entry in FieldToGroupNameMapping, so a
      // MANDANT_GRUPPE field always ends up in the "<keine Angabe>" group.
      editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Columns.Add(Constants.Client.TableInformation.GroupColumn);
    }

    /// <summary>
    /// Creates the corresponding tables in the <see cref="MultiIndexFieldEditingInfo.ListOfValues"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    private void InitializeOrderTable(MultiIndexFieldEditingInfo editingInfo)
    {
      // The order table has only a number column and a name column. Picking an order row can
      // therefore fill only the two order fields directly; everything else comes from database
      // lookups.
      editingInfo.ListOfValues.Tables.Add(Constants.Order.TableInformation.TableName);
      // The "Auftragsnummer" column receives YearNumber, and the later order lookups match
      // o.YearNumber against exactly this cell.
      editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Columns.Add(Constants.Order.TableInformation.NumberColumn);
      editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Columns.Add(Constants.Order.TableInformation.NameColumn);
    }

    /// <summary>
    /// Creates the corresponding tables in the <see cref="MultiIndexFieldEditingInfo.ListOfValues"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    private void InitializeCasefileTable(MultiIndexFieldEditingInfo editingInfo)
    {
      // This table has no client or order columns, so those dependents of a case file pick are
      // re-read from the data access through the GUID column.
      editingInfo.ListOfValues.Tables.Add(Constants.Casefile.TableInformation.TableName);
      editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].Columns.Add(Constants.Casefile.TableInformation.NumberColumn);
      editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].Columns.Add(Constants.Casefile.TableInformation.DescriptionColumn);
      editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].Columns.Add(Constants.Casefile.TableInformation.ReferenceNumberColumn);
      // "Akten-Id" holds the case file GUID. SetCasefileFieldValueByDataBase and the helpers that
      // run for a case file pick read this cell to find the case file again.
      editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].Columns.Add(Constants.Casefile.TableInformation.GuidColumn);
    }

    /// <summary>
    /// Fills the ListOfValues-table from the <see cref="MultiIndexFieldEditingInfo"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    private void FillClientData(MultiIndexFieldEditingInfo editingInfo)
    {
      // Clients calls DataAccessClient.Read() the first time it is used and keeps the result in
      // _clients. Every later fill on this instance reuses that stored result without reading
      // again.
      IEnumerable<IClient> clients = Clients;

      // Datensätze und Spalten werden hinzugefügt. Hier wird auch ggf. sortiert
      foreach (IClient client in GetSortedClient(editingInfo, clients))
      {
        // NewRow gives a row with the table's schema; the row becomes part of the table only at
        // Rows.Add.
        var dataRow = editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].NewRow();
        // Cells are assigned by column name. A name missing from the table throws
        // ArgumentException, so the column constants used here must be exactly those used in
        // InitializeClientTable.
        dataRow[Constants.Client.TableInformation.NumberColumn] = client.Number;
        dataRow[Constants.Client.TableInformation.NameColumn] = client.Name;
        dataRow[Constants.Client.TableInformation.IdColumn] = client.Identifier;
        dataRow[Constants.Client.TableInformation.GroupColumn] = client.Group;

        // Rows are added in the order produced by GetSortedClient, and that becomes the order of
        // the dropdown.
        editingInfo.ListOfValues.Tables[Constants.Client.TableInformation.TableName].Rows.Add(dataRow);
      }
    }

    /// <summary>
    /// Fills the ListOfValues-table from the <see cref="MultiIndexFieldEditingInfo"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    private void FillOrderData(MultiIndexFieldEditingInfo editingInfo)
    {
      // Orders reads once and keeps the result in _orders, so both the unfiltered and the
      // client-filtered fills work from the same data.
      IEnumerable<IOrder> orders = Orders;

      // Datensätze und Spalten werden hinzugefügt. Hier wird auch ggf. sortiert
      foreach (IOrder order in GetSortedOrder(editingInfo, orders))
      {
        var dataRow = editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].NewRow();
        // Only YearNumber and Name are copied, matching the two columns of the order table.
        dataRow[Constants.Order.TableInformation.NumberColumn] = order.YearNumber;
        dataRow[Constants.Order.TableInformation.NameColumn] = order.Name;

        editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Rows.Add(dataRow);
      }
    }

    /// <summary>
    /// Fills the ListOfValues-table from the <see cref="MultiIndexFieldEditingInfo"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    /// <param name="clientId">The client-id.</param>
    private void FillOrderDataByClientId(MultiIndexFieldEditingInfo editingInfo, string clientId)
    {
      // The filter runs over the cached orders rather than calling the data access again. The
      // comparison is an exact, case-sensitive string equality on the client identifier.
      IEnumerable<IOrder> orders = Orders.Where(x => x.Client.Identifier == clientId);
      
      // Datensätze und Spalten werden hinzugefügt. Hier wird auch ggf. sortiert
      foreach (IOrder order in GetSortedOrder(editingInfo, orders))
      {
        // Rows are built exactly as in FillOrderData, only from the filtered sequence.
        var dataRow = editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].NewRow();
        dataRow[Constants.Order.TableInformation.NumberColumn] = order.YearNumber;
        dataRow[Constants.Order.TableInformation.NameColumn] = order.Name;

        // If no order belongs to the client, no rows are added and the table keeps only its
        // columns.
        editingInfo.ListOfValues.Tables[Constants.Order.TableInformation.TableName].Rows.Add(dataRow);
      }
    }

    /// <summary>
    /// Fills the ListOfValues-table from the <see cref="MultiIndexFieldEditingInfo"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    private void FillCaseFileData(MultiIndexFieldEditingInfo editingInfo)
    {
      // Casefiles reads once and keeps the result in _caseFiles for every later fill.
      IEnumerable<ICaseFile> caseFiles = Casefiles;

      // Datensätze und Spalten werden hinzugefügt. Hier wird auch ggf. sortiert
      foreach (ICaseFile caseFile in GetSortedCaseFile(editingInfo, caseFiles))
      {
        var dataRow = editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].NewRow();
        // Number, description and reference come from CaseFileReference. The description column
        // holds Rubrum, which GetSortedCaseFile also uses as a sort key.
        dataRow[Constants.Casefile.TableInformation.NumberColumn] = caseFile.CaseFileReference.Number;
        dataRow[Constants.Casefile.TableInformation.DescriptionColumn] = caseFile.CaseFileReference.Rubrum;
        dataRow[Constants.Casefile.TableInformation.ReferenceNumberColumn] = caseFile.CaseFileReference.Reference;
        // The GUID goes into the row so that a later pick can be traced back to the case file in
        // the data access.
        dataRow[Constants.Casefile.TableInformation.GuidColumn] = caseFile.Guid;

        editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].Rows.Add(dataRow);
      }
    }

    /// <summary>
    /// Fills the ListOfValues-table from the <see cref="MultiIndexFieldEditingInfo"/>.
    /// </summary>
    /// <param name="editingInfo">The <see cref="MultiIndexFieldEditingInfo"/>.</param>
    /// <param name="value">The client-id.</param>
    private void FillCaseFileDataByClientId(MultiIndexFieldEditingInfo editingInfo, string value)
    {
      // The filter runs over the cached case files, keeping those whose client identifier equals
      // the value exactly.
      IEnumerable<ICaseFile> caseFiles = Casefiles.Where(x => x.Client.Identifier == value);

      // Datensätze und Spalten werden hinzugefügt. Hier wird auch ggf. sortiert
      foreach (ICaseFile caseFile in GetSortedCaseFile(editingInfo, caseFiles))
      {
        // Rows are built exactly as in FillCaseFileData, only from the filtered sequence.
        var dataRow = editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].NewRow();
        dataRow[Constants.Casefile.TableInformation.NumberColumn] = caseFile.CaseFileReference.Number;
        dataRow[Constants.Casefile.TableInformation.DescriptionColumn] = caseFile.CaseFileReference.Rubrum;
        dataRow[Constants.Casefile.TableInformation.ReferenceNumberColumn] = caseFile.CaseFileReference.Reference;
        dataRow[Constants.Casefile.TableInformation.GuidColumn] = caseFile.Guid;

        // With no match, the table keeps only its columns.
        editingInfo.ListOfValues.Tables[Constants.Casefile.TableInformation.TableName].Rows.Add(dataRow);
      }
    }

    /// <summary>
    /// Dependent fields.
    /// </summary>
    private IEnumerable<string> DependentFields
    {
      // The list is built once per instance from the configured scenario, so a change of scenario
      // is not seen until a new handler is created.
      get
      {
        if (_dependantFields == null)
        {
          // GetDependantFieldsByDmsScenario always returns a new list, so _dependantFields is
          // never null after this line and the scenario is evaluated only once.
          _dependantFields = GetDependantFieldsByDmsScenario();
        }

        return _dependantFields;
      }
    }

    /// <summary>
    /// Get's the PhysicalNames for the cosresponding MultiIndexValueFields of the selected client.
    /// </summary>
    /// <value>
    /// A collection of PhysicalNames.
    /// </value>
    private IEnumerable<string> DependentFieldsClient => _dependentFieldsForClient ??
                                                         (_dependentFieldsForClient =
                                                             new List<string>
                                                             {
                                                               Constants.Client.BackendInformation.Id,
                                                               Constants.Client.BackendInformation.Name,
                                                               Constants.Client.BackendInformation.Number,
                                                               Constants.Client.BackendInformation.Group
                                                             });

    /// <summary>
    /// Get's the PhysicalNames for the cosresponding MultiIndexValueFields of the selected order.
    /// </summary>
    /// <value>
    /// A collection of PhysicalNames.
    /// </value>
    private IEnumerable<string> DependentFieldsOrder => _dependentFieldsForOrder ??
                                                        (_dependentFieldsForOrder =
                                                            new List<string>
                                                            {
                                                              Constants.Order.BackendInformation.Name,
                                                              Constants.Order.BackendInformation.Number
                                                            });

    /// <summary>
    /// Get's the PhysicalNames for the cosresponding MultiIndexValueFields of the selected casefile.
    /// </summary>
    /// <value>
    /// A collection of PhysicalNames.
    /// </value>
    private IEnumerable<string> DependentFieldsCaseFile => _dependentFieldsForCasefile ??
                                                           (_dependentFieldsForCasefile =
                                                               new List<string>
                                                               {
                                                                 Constants.Casefile.BackendInformation.Number,
                                                                 Constants.Casefile.BackendInformation.Description,
                                                                 Constants.Casefile.BackendInformation.Guid,
                                                                 Constants.Casefile.BackendInformation.ReferenceNumber,
                                                                 Constants.Casefile.BackendInformation.MainClerk,
                                                                 Constants.Casefile.BackendInformation.MainClerkNumber,
                                                                 Constants.Casefile.BackendInformation.Partner,
                                                                 Constants.Casefile.BackendInformation.RegisterNumber,
                                                                 Constants.Casefile.BackendInformation.UnitName,
                                                                 Constants.Casefile.BackendInformation.ProjectNumber
                                                               });

    /// <summary>
    /// All fields which are not visible in the index masks.
    /// </summary>
    private IEnumerable<string> InvisibleFields => _invisibleFields ??
                                                        (_invisibleFields =
                                                            new List<string>
                                                            {
                                                              Constants.Client.BackendInformation.Id,
                                                              Constants.Client.BackendInformation.Group,
                                                              Constants.Casefile.BackendInformation.MainClerk,
                                                              Constants.Casefile.BackendInformation.MainClerkNumber,
                                                              Constants.Casefile.BackendInformation.Partner,
                                                              Constants.Casefile.BackendInformation.Guid,
                                                              Constants.Casefile.BackendInformation.UnitName,
                                                              Constants.Casefile.BackendInformation.RegisterNumber,
                                                              Constants.Casefile.BackendInformation.ProjectNumber,
                                                              Constants.Company.CompanyId,
                                                              Constants.Company.CompanyName,
                                                              Constants.Company.CompanyNumber,
                                                              Constants.Company.BranchId,
                                                              Constants.Company.BranchName,
                                                              Constants.Company.BranchNumber,
                                                              Constants.Company.SubjectGroupId,
                                                              Constants.Company.SubjectGroupName,
                                                              Constants.Company.SubjectGroupNumber,
                                                              Constants.Company.CostCentreId,
                                                              Constants.Company.CostCentreName,
                                                              Constants.Company.CostCentreNumber
                                                            });

    /// <summary>
    /// Gets the data access for the client-entitiy.
    /// </summary>
    /// <value>
    /// The Data-Access.
    /// </value>
    private IDmsDataModelAccess<IClient> DataAccessClient
    {
      // The service lookup happens only on the first read; later reads return the stored access.
      get
      {
        if (_dataAccessClient == null)
        {
          // The data access service is taken from the WorkItem's services at first use rather than
          // at construction.
          var dataAccessService = this.WorkItem.Services.Get<IDmsDataModelAccessService>();
          // The typed access returned here serves both the bulk Read behind Clients and the
          // ReadSingle lookups used for company and case file details.
          _dataAccessClient = dataAccessService.AsDataModelAccess<IClient>(null);
        }

        return _dataAccessClient;
      }
    }

    /// <summary>
    /// Gets the data access for the order-entitiy.
    /// </summary>
    /// <value>
    /// The Data-Access.
    /// </value>
    private IDmsDataModelAccess<IOrder> DataAccessOrder
    {
      // The order access is resolved lazily in the same way as the client access.
      get
      {
        if (_dataAccessOrder == null)
        {
          var dataAccessService = this.WorkItem.Services.Get<IDmsDataModelAccessService>();
          // This access serves the bulk order read as well as the lookups of an order by its
          // YearNumber.
          _dataAccessOrder = dataAccessService.AsDataModelAccess<IOrder>(null);
        }

        return _dataAccessOrder;
      }
    }

    /// <summary>
    /// Gets the data access for the casefile-entitiy.
    /// </summary>
    /// <value>
    /// The Data-Access.
    /// </value>
    private IDmsDataModelAccess<ICaseFile> DataAccessCasefile
    {
      // The case file access is resolved lazily in the same way as the other two.
      get
      {
        if (_dataAccessCasefile == null)
        {
          var dataAccessService = this.WorkItem.Services.Get<IDmsDataModelAccessService>();
          // This access serves the bulk case file read as well as the lookups by GUID, and by
          // order and client.
          _dataAccessCasefile = dataAccessService.AsDataModelAccess<ICaseFile>(null);
        }

        return _dataAccessCasefile;
      }
    }

    /// <summary>
    /// The sys torderel. In case that sys torderel is not set it get's it.
    /// </summary>
    /// <value>
    /// The valid SysTorderel.
    /// </value>
    private ISysTorderel SysTorderel => _systTorderel ?? (_systTorderel = ConfigurationService.GetSysTorderel());

    /// <summary>
    /// Gets all clients.
    /// </summary>
    /// <value>
    /// All clients.
    /// </value>
    private IEnumerable<IClient> Clients => _clients ?? (_clients = this.DataAccessClient.Read());

    /// <summary>
    /// Gets all orders.
    /// </summary>
    /// <value>
    /// All orders.
    /// </value>
    private IEnumerable<IOrder> Orders => _orders ?? (_orders = this.DataAccessOrder.Read());

    /// <summary>
    /// Gets all casefiles.
    /// </summary>
    /// <value>
    /// All casefiles.
    /// </value>
    private IEnumerable<ICaseFile> Casefiles => _caseFiles ?? (_caseFiles = this.DataAccessCasefile.Read());

    /// <summary>
    /// Gets the configuration service.
    /// In case that the configuration service is not set it get's it.
    /// </summary>
    /// <value>
    /// The valid Configuration Service.
    /// </value>
    private IConfigurationService ConfigurationService => _configurationService ?? (_configurationService = this.WorkItem.Services.Get<IConfigurationService>());

    /// <summary>
    /// Get's the mapping between the defined field and the corrsponding updates for the GroupName-values.
    /// </summary>
    private IReadOnlyDictionary<string, string> FieldToGroupNameMapping => _fieldToGroupNameMapping ?? (_fieldToGroupNameMapping = new Dictionary<string, string>
                                                                                       {
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Id,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Number,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Name,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Order.BackendInformation.Number,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Order.BackendInformation.Name,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.Number,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.Description,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.ReferenceNumber,
                                                                                           "Abhängige Indexinformationen"
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.RegisterNumber,
                                                                                           "Abhängige Indexinformationen"
                                                                                         }
                                                                                       });

    /// <summary>
    /// Gets the mapping between physical-name and expected column-name.
    /// </summary>
    private IReadOnlyDictionary<string, string> PhysicalNameToColumnNameMapping => _physicalNameToColumnNameMapping ??
                                                                                   (_physicalNameToColumnNameMapping =
                                                                                       new Dictionary<string, string>
                                                                                       {
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Id,
                                                                                           Constants.Client.TableInformation.IdColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Number,
                                                                                           Constants.Client.TableInformation.NumberColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Name,
                                                                                           Constants.Client.TableInformation.NameColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Client.BackendInformation.Group,
                                                                                           Constants.Client.TableInformation.GroupColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Order.BackendInformation.Number,
                                                                                           Constants.Order.TableInformation.NumberColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Order.BackendInformation.Name,
                                                                                           Constants.Order.TableInformation.NameColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.Guid,
                                                                                           Constants.Casefile.TableInformation.GuidColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.Number,
                                                                                           Constants
                                                                                           .Casefile.TableInformation
                                                                                           .NumberColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.ReferenceNumber,
                                                                                           Constants
                                                                                           .Casefile.TableInformation.
                                                                                           ReferenceNumberColumn
                                                                                         },
                                                                                         {
                                                                                           Constants.Casefile.BackendInformation.Description,
                                                                                           Constants
                                                                                           .Casefile.TableInformation
                                                                                           .DescriptionColumn
                                                                                         }
                                                                                       });

    /// <summary>
    /// Get's the mapping between the defined field physicalnames and the
    /// corresponding names for the dms-usage.
    /// </summary>
    private IReadOnlyDictionary<string, string> PhysicalNameToDisplayNameMapping =>
      _physicalNameToDisplayNameMapping ?? (_physicalNameToDisplayNameMapping = new Dictionary<string, string>
                                                                                {
                                                                                  { Constants.Casefile.BackendInformation.MainClerk, Constants.Casefile.DisplayNames.MainClerk },
                                                                                  { Constants.Casefile.BackendInformation.MainClerkNumber, Constants.Casefile.DisplayNames.MainClerkNumber },
                                                                                  { Constants.Casefile.BackendInformation.Partner, Constants.Casefile.DisplayNames.Partner },
                                                                                  { Constants.Casefile.BackendInformation.UnitName, Constants.Casefile.DisplayNames.UnitName },
                                                                                  { Constants.Casefile.BackendInformation.RegisterNumber, Constants.Casefile.DisplayNames.RegisterNumber },
                                                                                  { Constants.Casefile.BackendInformation.ProjectNumber, Constants.Casefile.DisplayNames.ProjectNumber },
                                                                                  { Constants.Casefile.BackendInformation.Guid, Constants.Casefile.TableInformation.GuidColumn }
                                                                                });

    /// <summary>
    /// Creates a new result group which contains the given <paramref name="currentField"/> and all hidden addition-fields.
    /// </summary>
    /// <param name="currentField">The current user entered <see cref="MultiIndexValueField">value field</see>.</param>
    /// <returns>The resulting group.</returns>
    private MultiIndexValueFieldGroup ResultValueFieldGroupFromCurrentField(MultiIndexValueField currentField)
    {
      // The guard is repeated here even though GetValueFieldGroup has already checked
      // currentField.
      GuardCurrentField(currentField);

      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                                Reasons.Start,
                                                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderFieldHandlerMakeResultValueFieldGroupFromCurrentField,
                                                currentField.PhysicalName))
      {
        // A List is used on purpose: the later casts to ICollection<MultiIndexValueField> need a
        // collection that can be cleared and added to, and List implements it.
        return new MultiIndexValueFieldGroup { GroupName = this.SetGroupNameFromCurrentField(currentField), ValueFields = new List<MultiIndexValueField> { currentField } };
      }
    }

    /// <summary>
    /// Set's the <see cref="MultiIndexValueFieldGroup.GroupName">GroupName</see> of the current field.
    /// </summary>
    /// <param name="currentField">The current field.</param>
    /// <returns>The name of the group.</returns>
    private string SetGroupNameFromCurrentField(MultiIndexValueField currentField)
    {
      // The guard runs before currentField.PhysicalName is read as a dictionary key.
      GuardCurrentField(currentField);

      string resultGroupName;

      // FieldToGroupNameMapping maps MANDANT_ID, MANDANT_NR, MANDANT_BEZ, both order names and
      // RA_AKTEN_NR, RA_RUBRUM, RA_AZ and RA_REGISTER_NR, all to the same group name "Abhängige
      // Indexinformationen".
      if (FieldToGroupNameMapping.ContainsKey(currentField.PhysicalName))
      {
        resultGroupName = FieldToGroupNameMapping[currentField.PhysicalName];
      }
      else
      {
        // Any name not in the mapping falls back to this text; for example MANDANT_GRUPPE or
        // RA_AKTEN_GUID gets "<keine Angabe>".
        resultGroupName = "<keine Angabe>";
      }

      return resultGroupName;
    }

    /// <summary>
    /// Adds the dependent fields to group. Very extended and mayby slowing method ...
    /// </summary>
    /// <param name="resultGroup">The <see cref="MultiIndexValueFieldGroup">group</see> to add more <see cref="MultiIndexValueField">fields</see> to.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    private void AddDependentFieldsToGroup(MultiIndexValueFieldGroup resultGroup, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // The null check comes first so that ValueFields is never read from a missing group.
      if (resultGroup == null)
      {
        throw new ArgumentNullException(nameof(resultGroup), @"NO result-group given!");
      }

      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                                Reasons.Start,
                                                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileCientOrderAddDependentFieldsToGroup))
      {
        // First() throws InvalidOperationException on an empty list. The group built by
        // ResultValueFieldGroupFromCurrentField always holds one element, so the check below only
        // catches that element being null.
        var currentField = resultGroup.ValueFields.First();

        if (currentField == null)
        {
          DmsRecorder.RecordError(Reasons.Failure, OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileCientOrderAddDependentFieldsToGroup, "current field is <null>!");
          throw new DmsAppComponentsBusinessException("current field is <null>!");
        }

        // DependentFieldsAction sends MANDANT_NR and MANDANT_BEZ to the client builder, both order
        // names to the order builder, and RA_AKTEN_NR, RA_RUBRUM and RA_AZ to the case file
        // builder. The delegates are bound to this instance.
        if (DependentFieldsAction.ContainsKey(currentField.PhysicalName))
        {
          // The action receives the picked field, the group to rebuild and the mask fields; it
          // replaces the group's contents rather than appending to them.
          var action = DependentFieldsAction[currentField.PhysicalName];
          action(currentField, resultGroup, valueFields);
        }
        else
        {
          // Names without an action, such as MANDANT_ID or RA_AKTEN_GUID, keep a group holding
          // only the picked field, with no company fields added.
          recorderScope.RecordInformation("dependent-action NOT found for {0}", currentField.PhysicalName);
        }
      }
    }

    /// <summary>
    /// Disables the invisible fields, which "must" be a part of the groups fields but are not to be shown.
    /// </summary>
    /// <param name="fieldGroup">
    /// The group containing the invisible fields that shall be disabled ...
    /// </param>
    private void DisableInvisibleFields(MultiIndexValueFieldGroup fieldGroup)
    {
      // Fields are changed in place; only Hidden is touched, and it is only ever set to true,
      // never reset.
      foreach (MultiIndexValueField field in fieldGroup.ValueFields)
      {
        // InvisibleFields holds MANDANT_ID, MANDANT_GRUPPE, the case file GUID, clerk, clerk
        // number, partner, unit, register and project names, and all twelve company names. In a
        // client group, for example, only MANDANT_NR, MANDANT_BEZ and the order and case file
        // number, description and reference fields stay visible.
        if (InvisibleFields.Contains(field.PhysicalName))
        {
          field.Hidden = true;
        }
      }
    }

    /// <summary>
    /// Gets the dependent fields action.
    /// </summary>
    /// <value>
    /// The dependent fields action.
    /// </value>
    private IReadOnlyDictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>> DependentFieldsAction =>
      _dependentFieldsAction ?? (_dependentFieldsAction = new Dictionary<string, Action<MultiIndexValueField, MultiIndexValueFieldGroup, IReadOnlyDictionary<string, MultiIndexValueField>>>
                                                          {
                                                            { Constants.Client.BackendInformation.Number, this.AddDependentFieldsForClient },
                                                            { Constants.Client.BackendInformation.Name, this.AddDependentFieldsForClient },
                                                            { Constants.Order.BackendInformation.Number, this.AddDependentFieldsForOrder },
                                                            { Constants.Order.BackendInformation.Name, this.AddDependentFieldsForOrder },
                                                            { Constants.Casefile.BackendInformation.Number, this.AddDependentFieldsForCasefile },
                                                            { Constants.Casefile.BackendInformation.Description, this.AddDependentFieldsForCasefile },
                                                            { Constants.Casefile.BackendInformation.ReferenceNumber, this.AddDependentFieldsForCasefile }
                                                          });

    /// <summary>
    /// Orders the field group value fields in the given <paramref name="resultGroup"/>.
    /// <para>
    /// Hidden fields are at the end of the list.<br/>
    /// Within these groups the fields are ordered by DisplayName.
    /// </para>
    /// </summary>
    /// <param name="resultGroup">
    /// The group to be ordered.
    /// </param>
    private void OrderFieldGroupValueFields(MultiIndexValueFieldGroup resultGroup)
    {
      // The group is required because its collection is reordered in place.
      if (resultGroup == null)
      {
        throw new ArgumentNullException(nameof(resultGroup), @"NO result-group given!");
      }

      // ValueFields is cast so that it can be emptied and refilled. A collection that does not
      // implement ICollection<MultiIndexValueField> is rejected with an ArgumentException instead
      // of being left unsorted.
      var modifiableValueFields = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

      if (modifiableValueFields == null)
      {
        throw new ArgumentException(@"value-fields-collection NOT modifiable");
      }

      // OrderBy on a bool puts false before true, so visible fields come first. ThenBy sorts by
      // DisplayName with the default string comparer. ToList must run before Clear, because the
      // LINQ query is lazy and would otherwise read a collection that has just been emptied.
      List<MultiIndexValueField> ordered =
        modifiableValueFields.OrderBy(field => field.Hidden).ThenBy(field => field.DisplayName).ToList();

      // Clearing and re-adding keeps the same instance, so anything already holding
      // resultGroup.ValueFields sees the new order. For example, hidden "Mandanten-Id", visible
      // "Mandantenbezeichnung" and visible "Auftragsnummer" come back as Auftragsnummer,
      // Mandantenbezeichnung, Mandanten-Id.
      modifiableValueFields.Clear();
      foreach (MultiIndexValueField field in ordered)
      {
        modifiableValueFields.Add(field);
      }
    }

    /// <summary>
    /// Adds the fields dependent on the client to the given group.
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="resultGroup">The resulting group.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    private void AddDependentFieldsForClient(
      MultiIndexValueField currentField,
      MultiIndexValueFieldGroup resultGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // This action runs when a client number or client name is picked, through
      // DependentFieldsAction.
      GuardCurrentField(currentField);

      if (resultGroup == null)
      {
        throw new ArgumentNullException(nameof(resultGroup), @"NO result-group given!");
      }

      // The cast gives write access to the same list ResultValueFieldGroupFromCurrentField
      // created.
      var modifiableValueFields = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

      if (modifiableValueFields == null)
      {
        throw new ArgumentException(@"value-fields-collection NOT modifiable");
      }

      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                                Reasons.Start,
                                                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForClient,
                                                currentField.PhysicalName))
      {
        recorderScope.RecordInformation("Clearing valuefields of the resultgroup.");
        // Clearing removes the picked field itself. It comes back only as one of the
        // DependentFields entries, rebuilt by FillDependentField.
        modifiableValueFields.Clear();

        try
        {
          // The loop runs over DependentFields, not just the client names. In the three case file
          // schemes a client pick therefore also yields the ten case file fields and the two order
          // fields, filled where the client row has a matching column and left empty otherwise.
          foreach (string fieldName in DependentFields)
          {
            recorderScope.RecordInformation($"Looking for depentent field for '{fieldName}'");
            // FillDependentField returns either the mask's existing field with its value taken
            // from the picked row, or a new field; it returns null when neither can be built.
            MultiIndexValueField dependentField = FillDependentField(fieldName, currentField, valueFields);

            if (dependentField != null)
            {
              recorderScope.RecordInformation("Dependent field found - adding to collection.");
              modifiableValueFields.Add(dependentField);
            }
            else
            {
              recorderScope.RecordInformation("No dependent field found - creating an empty one.");
              // TryGetValue leaves displayName null when the name has no display mapping;
              // CreateEmptyIndexValueField then falls back to the column mapping or the physical
              // name.
              this.PhysicalNameToDisplayNameMapping.TryGetValue(fieldName, out string displayName);

              // The column mapping takes priority over displayName: MANDANT_NR becomes
              // "Mandantennummer", while RA_SB, which has no column mapping, becomes
              // "Sachbearbeiter Name".
              MultiIndexValueField emptyField = CreateEmptyIndexValueField(fieldName, displayName);

              recorderScope.RecordInformation("Adding empty field to collection");
              modifiableValueFields.Add(emptyField);
            }
          }

          recorderScope.RecordInformation("Adding dependent company fields.");
          // Company fields are added last because AddDependentCompanyFields reads the
          // AUFTRAG_AJ_NR and MANDANT_ID values already placed in this collection. After a client
          // pick, only MANDANT_ID can hold a value, since the client row has no order number
          // column.
          AddDependentCompanyFields(modifiableValueFields);
        }
        catch (Exception exception)
        {
          // System exceptions leave unrecorded, as in Initialize.
          if (exception.IsSystemException())
          {
            throw;
          }

          // Non-system failures are recorded under the client operation code before being passed
          // on or wrapped.
          DmsRecorder.RecordError(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForClient,
            exception);

          // Business exceptions, including those thrown by the guards below this method, keep
          // their original message.
          if (exception.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }

          // Other exceptions are wrapped, with the original kept as the inner exception.
          throw new DmsAppComponentsBusinessException("Error adding dependent fields for the Client", exception);
        }
      }
    }

    /// <summary>
    /// Adds the fields dependent on the order to the given group.
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="resultGroup">The resulting group.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    private void AddDependentFieldsForOrder(
      MultiIndexValueField currentField,
      MultiIndexValueFieldGroup resultGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // This action runs when an order number or order name is picked.
      GuardCurrentField(currentField);

      if (resultGroup == null)
      {
        throw new ArgumentNullException(nameof(resultGroup), @"NO result-group given!");
      }

      // The cast gives write access to the group's list so that it can be rebuilt.
      var modifiableValueFields = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

      if (modifiableValueFields == null)
      {
        throw new ArgumentException(@"value-fields-collection NOT modifiable");
      }

      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                                Reasons.Start,
                                                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForOrder,
                                                currentField.PhysicalName))
      {
        recorderScope.RecordInformation("Clearing valuefields of the resultgroup.");
        // Clearing removes the picked field; it returns as one of the two order fields built
        // below.
        modifiableValueFields.Clear();

        try
        {
          // Only the two order names are taken from the picked row. Client, case file and company
          // fields come from the database lookups after the loop.
          foreach (string fieldName in DependentFieldsOrder)
          {
            recorderScope.RecordInformation($"Looking for depentent field for '{fieldName}'");
            // The order row has "Auftragsnummer" and "Auftragsbezeichnung", so both order fields
            // receive their values from the picked row.
            MultiIndexValueField dependentField = FillDependentField(fieldName, currentField, valueFields);

            if (dependentField != null)
            {
              recorderScope.RecordInformation("Dependent field found - adding to collection.");
              modifiableValueFields.Add(dependentField);
            }
            else
            {
              recorderScope.RecordInformation("No dependent field found - creating an empty one.");
              // No display name is passed, and both order names have a column mapping, so the new
              // field shows "Auftragsnummer" or "Auftragsbezeichnung".
              MultiIndexValueField emptyField = CreateEmptyIndexValueField(fieldName);

              recorderScope.RecordInformation("Adding empty field to collection");
              modifiableValueFields.Add(emptyField);
            }
          }

          // GetDependantFieldsByDmsScenario always adds the client names, so as built this test is
          // always true and the client fields are always added.
          if (DependentFields.Any(x => DependentFieldsClient.Any(x.Equals)))
          {
            recorderScope.RecordInformation("Adding dependent client fields.");
            // The client fields are found through order number, then order, then client, using the
            // number cell of the picked order row.
            AddDependentClientFields(currentField, modifiableValueFields);
          }

          // Case file fields are added only when the scenario includes the case file names, that
          // is, in one of the three schemes checked in GetDependantFieldsByDmsScenario.
          if (DependentFields.Any(x => DependentFieldsCaseFile.Any(x.Equals)))
          {
            recorderScope.RecordInformation("Adding dependent casefile fields.");
            // The case file is found through the order and its client, because the order row
            // carries no case file data.
            AddDependentCasefileFields(currentField, modifiableValueFields);
          }

          recorderScope.RecordInformation("Adding dependent company fields.");
          // At this point AUFTRAG_AJ_NR holds the picked order number, so the company lookup
          // starts from the order.
          AddDependentCompanyFields(modifiableValueFields);
        }
        catch (Exception exception)
        {
          // System exceptions leave unrecorded, as in Initialize.
          if (exception.IsSystemException())
          {
            throw;
          }

          // Non-system failures are recorded under the order operation code.
          DmsRecorder.RecordError(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForOrder,
            exception);

          if (exception.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }

          // Other exceptions are wrapped, with the original kept as the inner exception.
          throw new DmsAppComponentsBusinessException("Error adding dependent fields for the Order", exception);
        }
      }
    }

    /// <summary>
    /// Adds the fields dependent on the casefile to the given group.
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="resultGroup">The resulting group.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    private void AddDependentFieldsForCasefile(
      MultiIndexValueField currentField,
      MultiIndexValueFieldGroup resultGroup,
      IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // This action runs when a case file number, description or reference is picked.
      GuardCurrentField(currentField);

      if (resultGroup == null)
      {
        throw new ArgumentNullException(nameof(resultGroup), @"NO result-group given!");
      }

      // The cast gives write access to the group's list so that it can be rebuilt.
      var modifiableValueFields = resultGroup.ValueFields as ICollection<MultiIndexValueField>;

      if (modifiableValueFields == null)
      {
        throw new ArgumentException(@"value-fields-collection NOT modifiable");
      }

      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(
                                                Reasons.Start,
                                                OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForCasefile,
                                                currentField.PhysicalName))
      {
        recorderScope.RecordInformation("Clearing valuefields of the resultgroup.");
        // Clearing removes the picked field; it returns as one of the ten case file fields built
        // below.
        modifiableValueFields.Clear();

        try
        {
          recorderScope.RecordInformation("Iterating over the DependentFieldsCaseFile-Collection");
          // The loop runs over all ten case file names, whatever the scenario. The number,
          // description, reference and GUID come from the picked row; the other six have no column
          // there.
          foreach (string fieldName in DependentFieldsCaseFile)
          {
            recorderScope.RecordInformation($"Looking for depentent field for '{fieldName}'");
            MultiIndexValueField dependentField = FillDependentField(fieldName, currentField, valueFields);

            if (dependentField != null)
            {
              recorderScope.RecordInformation($"Searching for column of the field '{fieldName}'");
              // TryGetValue leaves columnName null for a name without a mapping, which is what
              // routes a field to the database below.
              this.PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out string columnName);

              // Names without a dropdown column cannot take a value from the row. For example,
              // RA_SB is refilled from the database: DisplayName "Sachbearbeiter Name" and Value
              // AccountingClerkName.
              if (string.IsNullOrEmpty(columnName))
              {
                recorderScope.RecordInformation("No column in the dropdown-table - filling through data-acces.");
                // The same object comes back, with its display name and value set only when the
                // case file is found and the name is handled there.
                dependentField = SetCasefileFieldValueByDataBase(currentField, dependentField);
              }

              recorderScope.RecordInformation("Adding field to collection.");
              modifiableValueFields.Add(dependentField);
            }
            else
            {
              recorderScope.RecordInformation("No field found - creating an empty one.");
              // With no column mapping, the empty field is named after its physical name until
              // SetCasefileFieldValueByDataBase gives it a display name.
              MultiIndexValueField emptyField = CreateEmptyIndexValueField(fieldName);

              recorderScope.RecordInformation("Trying to fill value by Database");
              // The database fill is also tried for newly created fields, so that clerk, partner,
              // unit and register values appear even when the mask had no field for them.
              emptyField = this.SetCasefileFieldValueByDataBase(currentField, emptyField);

              recorderScope.RecordInformation("Adding field to collection.");
              modifiableValueFields.Add(emptyField);
            }
          }

          // Always true as built, because the client names are always part of DependentFields.
          if (DependentFields.Any(x => DependentFieldsClient.Any(x.Equals)))
          {
            recorderScope.RecordInformation("Adding dependent client fields.");
            // The client fields are found through case file GUID, then case file, then client.
            this.AddDependentClientFieldsForCasefile(currentField, modifiableValueFields);
          }

          // Order fields are added only when the scenario includes the order names, which is the
          // case in the three schemes and for the EoComfort master data system.
          if (DependentFields.Any(x => DependentFieldsOrder.Any(x.Equals)))
          {
            recorderScope.RecordInformation("Adding dependent order fields.");
            // The order fields are found through case file GUID, then case file, then order.
            this.AddDependentOrderFieldsForCasefile(currentField, modifiableValueFields);
          }

          recorderScope.RecordInformation("Adding dependent company fields.");
          // If the order fields were added, AUFTRAG_AJ_NR now carries the case file's order number
          // and the company lookup starts from that order; otherwise it falls back to MANDANT_ID.
          AddDependentCompanyFields(modifiableValueFields);
        }
        catch (Exception exception)
        {
          // System exceptions leave unrecorded, as in Initialize.
          if (exception.IsSystemException())
          {
            throw;
          }

          // Here a fixed warning is recorded instead of the exception; the exception details
          // travel on only as the rethrown or inner exception.
          DmsRecorder.RecordWarning(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.CasefileClientOrderAddDependentFieldsForCasefile,
            "NO field!");

          if (exception.IsOfType<DmsAppComponentsBusinessException>())
          {
            throw;
          }

          // Other exceptions are wrapped, with the original kept as the inner exception.
          throw new DmsAppComponentsBusinessException("Error adding dependent fields for the Casefile", exception);
        }
      }
    }

    /// <summary>
    /// Creates an empty value field.
    /// In case that the display name is not set, the physical name is uesd for the display name and the columnname is set to the physical name.
    /// </summary>
    /// <param name="fieldName">The physical field name.</param>
    /// <param name="setColumnName">Optinally set given column name</param>
    /// <returns>A new instance of the <see cref="MultiIndexValueField"/>.</returns>
    private MultiIndexValueField CreateEmptyIndexValueField(string fieldName, string setColumnName = null)
    {
      // The display name is chosen in this order: the column mapping, then setColumnName, then the
      // physical name. For example, (KZL_UNT_ID, "Unternehmen-Id") has no column mapping and shows
      // "Unternehmen-Id", while (RA_AKTEN_NR, null) shows "Aktennummer".
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out string columnName);

      if (!findColumnResult)
      {
        // TryGetValue has set columnName to null when it fails, so the fallback overwrites it
        // here.
        columnName = setColumnName ?? fieldName;
      }

      // Value is always the empty string, never null, so later IsNullOrEmpty tests and Convert
      // calls on it behave the same way every time.
      var dependentField =
        new MultiIndexValueField
        {
          PhysicalName = fieldName,
          DisplayName = columnName,
          Value = string.Empty
        };

      return dependentField;
    }

    /// <summary>
    /// Fills the dependent field.
    /// </summary>
    /// <param name="fieldName">The current field's name.</param>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="valueFields">Readonly table indexed columns.</param>
    /// <returns>The pre-filled <see cref="MultiIndexValueField">field</see>.</returns>
    private MultiIndexValueField FillDependentField(string fieldName, MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // GetDependentField looks for a field with this name among the mask's value fields.
      MultiIndexValueField depValField = this.GetDependentField(fieldName, valueFields);

      if (depValField != null)
      {
        // The returned object is the one found among the mask's fields, with its Value replaced by
        // the picked row's cell, or by the empty string when the row has no such column.
        return this.GetMultiIndexValueField(fieldName, currentField, depValField);
      }

      // A new field is created only for names that belong to the scenario's dependent list.
      if (this.DependentFields.Contains(fieldName))
      {
        return CreateNewValueField(fieldName, currentField);
      }

      // Null tells the caller to create an empty field instead.
      return null;
    }

    /// <summary>
    /// Creates a new valuefield which depends on the current field.
    /// </summary>
    /// <param name="fieldName">The current field's name.</param>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <returns>A new pre defined <see cref="MultiIndexValueField">field</see>.</returns>
    private MultiIndexValueField CreateNewValueField(
      string fieldName,
      MultiIndexValueField currentField)
    {
      // columnName stays null when the name has no column mapping; it is only used after
      // findColumnResult has been checked.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out string columnName);
      // Starting from the empty string means a field whose column is missing from the picked row
      // still gets a non-null, empty value.
      string value = string.Empty;

      // A field is built only when the pick carries a data row with a table; otherwise null is
      // returned and the caller creates an empty field.
      if (currentField != null &&
          currentField.DataObject != null &&
          currentField.DataObject.Table != null)
      {
        this.PhysicalNameToDisplayNameMapping.TryGetValue(fieldName, out string displayName);

        // Without a display mapping, the physical name becomes the display name; for example,
        // RA_AKTEN_NR picked from a client row shows as "RA_AKTEN_NR".
        displayName = !string.IsNullOrEmpty(displayName) ? displayName : fieldName;

        // The column name wins only when the picked row's table really has that column.
        // MANDANT_GRUPPE picked with a client row, for example, shows "Mandantengruppe" and takes
        // that cell's value.
        if (findColumnResult && currentField.DataObject.Table.Columns.Contains(columnName))
        {
          displayName = columnName;
          // Reading a cell that holds DBNull gives an empty string through ToString, so the value
          // is never null.
          value = currentField.DataObject[columnName].ToString();
        }

        var dependentField =
          new MultiIndexValueField
          {
            PhysicalName = fieldName,
            DisplayName = displayName,
            Value = value
          };

        // The new field carries only a physical name, a display name and a value; Hidden is set
        // later by DisableInvisibleFields.
        return dependentField;
      }

      return null;
    }

    /// <summary>
    /// Gets the value for the index value field.
    /// </summary>
    /// <param name="fieldName">The field name.</param>
    /// <param name="currentField">The <see cref="MultiIndexValueField">current field</see>.</param>
    /// <param name="dependentValueField">The dependent <see cref="MultiIndexValueField">value field</see>.</param>
    /// <returns>
    /// The <see cref="MultiIndexValueField" /> with the dependent value field and the value of the data object.
    /// </returns>
    private MultiIndexValueField GetMultiIndexValueField(
      string fieldName,
      MultiIndexValueField currentField,
      MultiIndexValueField dependentValueField)
    {
      // The value starts empty, so an existing mask field whose column is not in the picked row's
      // table is cleared instead of keeping its earlier value.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(fieldName, out string columnName);
      string value = string.Empty;

      // All of these conditions are needed before the cell is read, because reading a missing
      // column from a DataRow throws ArgumentException.
      if (findColumnResult &&
          currentField != null &&
          currentField.DataObject != null &&
          currentField.DataObject.Table != null &&
          currentField.DataObject.Table.Columns.Contains(columnName))
      {
        // The cell is converted with ToString, so a number or a DBNull becomes text, and DBNull
        // becomes the empty string.
        value = currentField.DataObject[columnName].ToString();
      }

      // The mask's field object is changed in place and then returned, so its new value is also
      // what valueFields holds for that name.
      dependentValueField.Value = value;
      return dependentValueField;
    }

    /// <summary>
    /// Adds the fields dependent on the company to the given group.
    /// </summary>
    /// <param name="modifiableCollection">A <see cref="ICollection{T}">collection</see> to add fields to.</param>
    private void AddDependentCompanyFields(
      ICollection<MultiIndexValueField> modifiableCollection)
    {
      // Declared up front because each is assigned in only one branch of the lookup below.
      IOrder order;
      IClient client;

      // 1. OrderId
      // 2. ClientId <= Backup!
      var orderIdField = modifiableCollection.FirstOrDefault(f => f.PhysicalName == Constants.Order.BackendInformation.Number);
      // FirstOrDefault takes the first field with the name; the builders add each name once, so at
      // most one of each is found.
      var clientIdField = modifiableCollection.FirstOrDefault(f => f.PhysicalName == Constants.Client.BackendInformation.Id);

      // The order number has priority over the client id: a filled AUFTRAG_AJ_NR decides the
      // company even when MANDANT_ID is also filled.
      if (orderIdField != null && !string.IsNullOrEmpty(orderIdField.Value))
      {
        // The order is read from the data access by YearNumber. If none is found,
        // AddCompanyInformationByOrder records a warning and the group gets no company fields at
        // all.
        order = this.DataAccessOrder.ReadSingle(o => o.YearNumber == orderIdField.Value);

        AddCompanyInformationByOrder(order, modifiableCollection);
      }
      else if (clientIdField != null && !string.IsNullOrEmpty(clientIdField.Value))
      {
        // With no order number, the client is read by identifier. If none is found, only a warning
        // is recorded and no company fields are added.
        client = this.DataAccessClient.ReadSingle(c => c.Identifier == clientIdField.Value);

        this.AddCompanyInformationByClient(client, modifiableCollection);
      }
      else
      {
        // When neither value is set, all twelve company fields are still added, with empty values,
        // so the group keeps the same shape.
        this.AddEmptyCompanyFields(modifiableCollection);
      }
    }

    /// <summary>
    /// Adds the empty company fields.
    /// </summary>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    private void AddEmptyCompanyFields(ICollection<MultiIndexValueField> modifiableCollection)
    {
      // None of the company names has a column mapping, so each shows the display name passed in.
      // Unlike SetCompanyValues without a company, which writes "0" as the company id, every value
      // here is the empty string.
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.CompanyId, Constants.CompanyDisplayNames.CompanyId));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.CompanyNumber, Constants.CompanyDisplayNames.CompanyNumber));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.CompanyName, Constants.CompanyDisplayNames.CompanyName));

      // Branch fields follow in the same id, number, name order; the order of addition does not
      // matter, because the group is sorted later.
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.BranchId, Constants.CompanyDisplayNames.BranchId));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.BranchNumber, Constants.CompanyDisplayNames.BranchNumber));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.BranchName, Constants.CompanyDisplayNames.BranchName));

      // Subject group fields are added with empty values in the same way.
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.SubjectGroupId, Constants.CompanyDisplayNames.SubjectGroupId));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.SubjectGroupNumber, Constants.CompanyDisplayNames.SubjectGroupNumber));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.SubjectGroupName, Constants.CompanyDisplayNames.SubjectGroupName));

      // Cost centre fields complete the twelve empty company fields.
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.CostCentreId, Constants.CompanyDisplayNames.CostCentreId));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.CostCentreNumber, Constants.CompanyDisplayNames.CostCentreNumber));
      modifiableCollection.Add(this.CreateEmptyIndexValueField(Constants.Company.CostCentreName, Constants.CompanyDisplayNames.CostCentreName));
    }

    /// <summary>
    /// Sets the casefile field value by data base.
    /// </summary>
    /// <param name="currentField">The current field.</param>
    /// <param name="dependentField">The dependent field.</param>
    /// <returns>The field now with a value (in any case).</returns>
    private MultiIndexValueField SetCasefileFieldValueByDataBase(
      MultiIndexValueField currentField,
      MultiIndexValueField dependentField)
    {
      // The mapping holds RA_AKTEN_GUID, so columnName becomes "Akten-Id", the GUID column of the
      // case file table.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(Constants.Casefile.BackendInformation.Guid, out string columnName);
      ICaseFile caseFile;

      if (findColumnResult == false)
      {
        // No column defined for this physical name => Just do nothing an return the dependent field...
        return dependentField;
      }

      // The GUID is read from the picked row. This is reached only after a case file pick, whose
      // rows come from the case file table and carry that column.
      string filter = currentField.DataObject[columnName].ToString();
      // Each call does its own ReadSingle, so building one case file group reads the same case
      // file once for every field routed here.
      caseFile = this.DataAccessCasefile.ReadSingle(c => c.Guid == filter);

      // Without a case file or its CaseFileReference, the field comes back unchanged.
      if (caseFile != null && caseFile.CaseFileReference != null)
      {
        // The physical names differ, so at most one of these branches matches; only the clerk,
        // partner, unit, register and clerk number names receive values here.
        if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.MainClerk)
        {
          dependentField.DisplayName = Constants.Casefile.DisplayNames.MainClerk;
          dependentField.Value = caseFile.AccountingClerkName;
        }

        if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.Partner)
        {
          dependentField.DisplayName = Constants.Casefile.DisplayNames.Partner;
          dependentField.Value = caseFile.Partner;
        }

        if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.UnitName)
        {
          dependentField.DisplayName = Constants.Casefile.DisplayNames.UnitName;
          dependentField.Value = caseFile.UnitName;
        }

        if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.RegisterNumber)
        {
          dependentField.DisplayName = Constants.Casefile.DisplayNames.RegisterNumber;
          // The register number comes from CaseFileReference, which is why the check above
          // requires it.
          dependentField.Value = caseFile.CaseFileReference.RegisterNumber;
        }

        if (dependentField.PhysicalName == Constants.Casefile.BackendInformation.MainClerkNumber)
        {
          dependentField.DisplayName = Constants.Casefile.DisplayNames.MainClerkNumber;
          // Convert.ToString turns the clerk number into its text form.
          dependentField.Value = Convert.ToString(caseFile.AccountingClerkNumber);
        }
      }

      return dependentField;
    }

    /// <summary>
    /// Adds the dependent order fields to a given group (so that all hidden fields are being filled up).
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="modifiableCollection">A <see cref="ICollection{T}">collection</see> to add fields to.</param>
    private void AddDependentOrderFieldsForCasefile(
      MultiIndexValueField currentField,
      ICollection<MultiIndexValueField> modifiableCollection)
    {
      // The GUID column name is taken from the same mapping as in SetCasefileFieldValueByDataBase.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(Constants.Casefile.BackendInformation.Guid, out string columnName);
      ICaseFile casefile;
      // Both values start empty, so the two order fields are still added, empty, when a lookup
      // fails.
      string   orderNumber = string.Empty;
      string   orderDescription = string.Empty;

      if (findColumnResult == false)
      {
        // No column defined for this physical name => Just do nothing an return the dependent field...
        return;
      }

      // This reads the "Akten-Id" cell of the picked case file row.
      string filter = currentField.DataObject[columnName].ToString();
      casefile = this.DataAccessCasefile.ReadSingle(c => c.Guid == filter);

      if (casefile != null && casefile.Order != null)
      {
        // The order is read again from the order data access, using the YearNumber the case file's
        // Order carries; only this read supplies the number and name.
        IOrder order = this.DataAccessOrder.ReadSingle(o => o.YearNumber == casefile.Order.YearNumber);

        if (order != null)
        {
          orderNumber = order.YearNumber;
          orderDescription = order.Name;
        }
        else
        {
          // A missing order leaves both values empty and is recorded as a warning, not an error.
          DmsRecorder.RecordWarning(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
            "NO order found in the database!");
        }
      }
      else
      {
        // A missing case file, or a case file without an order, is handled the same way.
        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO casefile/order found!");
      }

      // Display names are the order table's column names, so these fields look like those built
      // from an order row.
      var orderIdField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Order.BackendInformation.Number,
          DisplayName = Constants.Order.TableInformation.NumberColumn,
          Value = orderNumber
        };

      var orderTitleField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Order.BackendInformation.Name,
          DisplayName = Constants.Order.TableInformation.NameColumn,
          Value = orderDescription
        };

      // Both fields are added whatever the lookups found, so AddDependentCompanyFields can read
      // AUFTRAG_AJ_NR from them afterwards.
      modifiableCollection.Add(orderIdField);
      modifiableCollection.Add(orderTitleField);
    }

    /// <summary>
    /// Adds the dependent client fields to a given group (so that all hidden fields are being filled up).
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="modifiableCollection">A <see cref="ICollection{T}">collection</see> to add fields to.</param>
    private void AddDependentClientFieldsForCasefile(
      MultiIndexValueField currentField,
      ICollection<MultiIndexValueField> modifiableCollection)
    {
      // The GUID column name is taken from the same mapping as in the other case file lookups.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(Constants.Casefile.BackendInformation.Guid, out string columnName);
      ICaseFile casefile;
      // All four values start empty, so the four client fields are added even when no client is
      // found.
      string clientId = string.Empty;
      string clientNumber = string.Empty;
      string clientName = string.Empty;
      string clientGroup = string.Empty;

      if (findColumnResult == false)
      {
        // No column defined for this physical name => Just do nothing an return the dependent field...
        return;
      }

      // This reads the "Akten-Id" cell of the picked case file row.
      string filter = currentField.DataObject[columnName].ToString();
      casefile = this.DataAccessCasefile.ReadSingle(c => c.Guid == filter);

      if (casefile != null && casefile.Client != null)
      {
        // The client is read from the client data access by the identifier that the case file's
        // Client carries.
        IClient client = this.DataAccessClient.ReadSingle(c => c.Identifier == casefile.Client.Identifier);

        if (client != null)
        {
          // The identifier filled here becomes MANDANT_ID, which AddDependentCompanyFields uses
          // when no order number is present.
          clientId = client.Identifier;
          clientNumber = client.Number;
          clientName = client.Name;
          clientGroup = client.Group;
        }
        else
        {
          // A missing client is recorded as a warning and leaves all four values empty.
          DmsRecorder.RecordWarning(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
            "NO client found in the database!");
        }
      }
      else
      {
        // A missing case file, or a case file without a client, is handled the same way.
        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO client/casefile found!");
      }

      // Display names are the client table's column names, matching the fields built from a client
      // row.
      var clientIdField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Id,
          DisplayName = Constants.Client.TableInformation.IdColumn,
          Value = clientId
        };

      var clientNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Number,
          DisplayName = Constants.Client.TableInformation.NumberColumn,
          Value = clientNumber
        };

      var clientNameField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Name,
          DisplayName = Constants.Client.TableInformation.NameColumn,
          Value = clientName
        };

      var clientGroupField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Group,
          DisplayName = Constants.Client.TableInformation.GroupColumn,
          Value = clientGroup
        };

      // MANDANT_ID and MANDANT_GRUPPE are hidden later by DisableInvisibleFields; number and name
      // stay visible.
      modifiableCollection.Add(clientIdField);
      modifiableCollection.Add(clientNumberField);
      modifiableCollection.Add(clientNameField);
      modifiableCollection.Add(clientGroupField);
    }

    /// <summary>
    /// Adds the dependent casefile fields to a given group (so that all hidden fields are being filled up).
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="modifiableCollection">A <see cref="ICollection{T}">collection</see> to add fields to.</param>
    private void AddDependentCasefileFields(
      MultiIndexValueField currentField,
      ICollection<MultiIndexValueField> modifiableCollection)
    {
      // This helper runs for an order pick, so the order number column of the picked row is the
      // starting point.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(Constants.Order.BackendInformation.Number, out string columnName);
      IOrder order;
      // Every value starts empty, so all ten case file fields are added even when one of the
      // lookups fails.
      string guid = string.Empty;
      string caseFileNumber = string.Empty;
      string description = string.Empty;
      string referenceNumber = string.Empty;
      string mainClerk = string.Empty;
      string mainClerkNumber = string.Empty;
      string unitName = string.Empty;
      string registerNumber = string.Empty;
      string partner = string.Empty;
      string projectNumber = string.Empty;

      if (findColumnResult == false)
      {
        // No column defined for this physical name => Just do nothing an return the dependent field...
        return;
      }

      // This reads the "Auftragsnummer" cell of the picked order row.
      string filter = currentField.DataObject[columnName].ToString();
      // The order is read from the data access by YearNumber.
      order = this.DataAccessOrder.ReadSingle(o => o.YearNumber == filter);

      if (order != null)
      {
        // The order's client is read again from the client data access by identifier, before the
        // case file is searched.
        IClient client = this.DataAccessClient.ReadSingle(c => c.Identifier == order.Client.Identifier);

        if (client != null)
        {
          // The case file must match both the order's YearNumber and the client's identifier.
          ICaseFile caseFile = this.DataAccessCasefile.ReadSingle(c => c.Order.YearNumber == order.YearNumber && c.Client.Identifier == client.Identifier);
          
          // The reference is required because number, description, reference and register number
          // all come from it.
          if (caseFile != null && caseFile.CaseFileReference != null)
          {
            guid = caseFile.Guid;
            caseFileNumber = caseFile.CaseFileReference.Number;
            description = caseFile.CaseFileReference.Rubrum;
            referenceNumber = caseFile.CaseFileReference.Reference;
            mainClerk = caseFile.AccountingClerkName;
            mainClerkNumber = Convert.ToString(caseFile.AccountingClerkNumber);
            unitName = caseFile.UnitName;
            registerNumber = caseFile.CaseFileReference.RegisterNumber;
            partner = caseFile.Partner;
            projectNumber = caseFile.ProjectNumber;
          }
          else
          {
            // Without a case file or its reference, every case file field stays empty and a
            // warning is recorded.
            DmsRecorder.RecordWarning(
              Reasons.Start,
              OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
              "NO casefile/casefile-reference found!");
          }
        }
        else
        {
          // Without a client, no case file is searched for.
          DmsRecorder.RecordWarning(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
            "NO client found in the database!");
        }
      }
      else
      {
        // Without an order, neither a client nor a case file is searched for.
        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO order found in the database!");
      }

      // The GUID field uses the table's column name "Akten-Id" as its display name, matching the
      // entry in PhysicalNameToDisplayNameMapping.
      var guidField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.Guid,
          DisplayName = Constants.Casefile.TableInformation.GuidColumn,
          Value = guid
        };

      var caseFileNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.Number,
          DisplayName = Constants.Casefile.TableInformation.NumberColumn,
          Value = caseFileNumber
        };

      var descriptionField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.Description,
          DisplayName = Constants.Casefile.TableInformation.DescriptionColumn,
          Value = description
        };

      var referenceNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.ReferenceNumber,
          DisplayName = Constants.Casefile.TableInformation.ReferenceNumberColumn,
          Value = referenceNumber
        };

      // Names without a dropdown column take their display names from Casefile.DisplayNames, the
      // same ones SetCasefileFieldValueByDataBase assigns.
      var mainClerkField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.MainClerk,
          DisplayName = Constants.Casefile.DisplayNames.MainClerk,
          Value = mainClerk
        };

      var mainClerkNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.MainClerkNumber,
          DisplayName = Constants.Casefile.DisplayNames.MainClerkNumber,
          Value = Convert.ToString(mainClerkNumber)
        };

      var unitNameField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.UnitName,
          DisplayName = Constants.Casefile.DisplayNames.UnitName,
          Value = unitName
        };

      var registerNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.RegisterNumber,
          DisplayName = Constants.Casefile.DisplayNames.RegisterNumber,
          Value = registerNumber
        };

      var partnerField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.Partner,
          DisplayName = Constants.Casefile.DisplayNames.Partner,
          Value = partner
        };

      var projectNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Casefile.BackendInformation.ProjectNumber,
          DisplayName = Constants.Casefile.DisplayNames.ProjectNumber,
          Value = projectNumber
        };

      // The order of addition is not what the user sees; OrderFieldGroupValueFields later sorts by
      // Hidden and DisplayName.
      modifiableCollection.Add(guidField);
      modifiableCollection.Add(caseFileNumberField);
      modifiableCollection.Add(descriptionField);
      modifiableCollection.Add(referenceNumberField);
      modifiableCollection.Add(unitNameField);
      modifiableCollection.Add(mainClerkField);
      modifiableCollection.Add(mainClerkNumberField);
      modifiableCollection.Add(registerNumberField);
      modifiableCollection.Add(partnerField);
      modifiableCollection.Add(projectNumberField);
    }

    /// <summary>
    /// Adds the dependent client fields to a given group (so that all hidden fields are being filled up).
    /// </summary>
    /// <param name="currentField">The current <see cref="MultiIndexValueField">field</see>.</param>
    /// <param name="modifiableCollection">A <see cref="ICollection{T}">collection</see> to add fields to.</param>
    private void AddDependentClientFields(
      MultiIndexValueField currentField,
      ICollection<MultiIndexValueField> modifiableCollection)
    {
      // This helper runs for an order pick; the client is found through the order.
      bool findColumnResult =
        this.PhysicalNameToColumnNameMapping.TryGetValue(Constants.Order.BackendInformation.Number, out string columnName);
      IOrder order;
      // All four values start empty, so the four client fields are added even when a lookup fails.
      string clientId = string.Empty;
      string clientNumber = string.Empty;
      string clientName = string.Empty;
      string clientGroup = string.Empty;

      if (findColumnResult == false)
      {
        // No column defined for this physical name => Just do nothing an return the dependent field...
        return;
      }

      // This reads the "Auftragsnummer" cell of the picked order row.
      string filter = currentField.DataObject[columnName].ToString();
      // The order is read from the data access by YearNumber.
      order = this.DataAccessOrder.ReadSingle(o => o.YearNumber == filter);

      if (order != null)
      {
        // The client is read again from the client data access by the identifier carried by the
        // order's Client.
        IClient client = this.DataAccessClient.ReadSingle(c => c.Identifier == order.Client.Identifier);

        if (client != null)
        {
          clientId = client.Identifier;
          clientNumber = client.Number;
          clientName = client.Name;
          clientGroup = client.Group;
        }
        else
        {
          // A missing client leaves the four values empty, and this is recorded as a warning.
          DmsRecorder.RecordWarning(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
            "NO client found for the order!");
        }
      }
      else
      {
        // A missing order is handled the same way.
        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO order found in the database!");
      }

      // Display names are the client table's column names, so these fields look like those built
      // from a client row.
      var clientIdField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Id,
          DisplayName = Constants.Client.TableInformation.IdColumn,
          Value = clientId
        };

      var clientNumberField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Number,
          DisplayName = Constants.Client.TableInformation.NumberColumn,
          Value = clientNumber
        };

      var clientNameField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Name,
          DisplayName = Constants.Client.TableInformation.NameColumn,
          Value = clientName
        };

      var clientGroupField =
        new MultiIndexValueField
        {
          PhysicalName = Constants.Client.BackendInformation.Group,
          DisplayName = Constants.Client.TableInformation.GroupColumn,
          Value = clientGroup
        };

      // MANDANT_ID and MANDANT_GRUPPE are hidden later; only number and name stay visible.
      modifiableCollection.Add(clientIdField);
      modifiableCollection.Add(clientNumberField);
      modifiableCollection.Add(clientNameField);
      modifiableCollection.Add(clientGroupField);
    }

    /// <summary>
    /// Adds the company information by order.
    /// </summary>
    /// <param name="order">The order.</param>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    private void AddCompanyInformationByOrder(IOrder order, ICollection<MultiIndexValueField> modifiableCollection)
    {
      // Both an order and its client are required; without them only a warning is recorded and no
      // company fields are added.
      if (order != null && order.Client != null)
      {
        ICompany company;
        IBranch branch;
        ISubjectGroup subjectGroup;
        ICostCentre costCentre;

        // An identifier above zero marks a usable company. For example, an order whose
        // Company.Identifier is 0 falls through to the client's company.
        if (order.Company != null && order.Company.Identifier > 0)
        {
          company = order.Company;
          branch = order.Branch;
          subjectGroup = order.SubjectGroup;
          costCentre = order.CostCentre;

          // On this path all four parts come from the order, including its cost centre.
          SetCompanyValues(modifiableCollection, company);
          SetBranchValues(modifiableCollection, branch);
          SetSubjectGroupValues(modifiableCollection, subjectGroup);
          SetCostCentreValues(modifiableCollection, costCentre);

          // The return stops the client fallback from adding a second set of company fields.
          return;
        }
        
        // The fallback uses the client already attached to the order; it is not read again.
        IClient client = order.Client;
        
        // The same test is applied to the client's company. For example, an order company id of 0
        // and a client company id of 5 take the client path, and the cost centre fields then stay
        // empty.
        if (client.Company != null && client.Company.Identifier > 0)
        {
          // AddCompanyInformationByClient repeats this test, which is true here, and takes
          // company, branch and subject group from the client.
          this.AddCompanyInformationByClient(client, modifiableCollection);

          return;
        }

        // Neither company is usable, so twelve empty fields are added, keeping the group's shape.
        this.AddEmptyCompanyFields(modifiableCollection);

        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO client/company found!");
      }
      else
      {
        // Reached only when the order or its client is missing; the collection then gets no
        // company fields.
        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO order/client found!");
      }
    }

    /// <summary>
    /// Adds the company information by client.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    private void AddCompanyInformationByClient(IClient client, ICollection<MultiIndexValueField> modifiableCollection)
    {
      // A null client only records a warning and adds nothing.
      if (client != null)
      {
        // All three start null, so a client without a usable company still gets all company
        // fields, built from null below.
        ICompany company = null;
        IBranch branch = null;
        ISubjectGroup subjectGroup = null;

        // The same rule as for orders: only a company identifier above zero counts.
        if (client.Company != null && client.Company.Identifier > 0)
        {
          company = client.Company;
          branch = client.Branch;
          subjectGroup = client.SubjectGroup;
        }
        else
        {
          DmsRecorder.RecordWarning(
            Reasons.Start,
            OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
            "NO client/company found - using empty company information!");
        }

        // With company null, SetCompanyValues writes "0" as the company id and empty number and
        // name.
        SetCompanyValues(modifiableCollection, company);
        SetBranchValues(modifiableCollection, branch);
        SetSubjectGroupValues(modifiableCollection, subjectGroup);
        // A client never supplies a cost centre here, so the cost centre fields are always empty
        // on the client path.
        SetCostCentreValues(modifiableCollection, null);
      }
      else
      {
        DmsRecorder.RecordWarning(
          Reasons.Start,
          OpCodes.MultiIndexDialog.FieldHandlersModule.DataAccessInformation,
          "NO client found - no change to company information!");
      }
    }

    /// <summary>
    /// Sets the company values.
    /// </summary>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    /// <param name="company">The company.</param>
    private static void SetCompanyValues(ICollection<MultiIndexValueField> modifiableCollection, ICompany company)
    {
      // The company id defaults to "0", while all other company, branch, subject group and cost
      // centre values default to the empty string.
      string companyId = "0";
      string companyNumber = string.Empty;
      string companyName = string.Empty;

      if (company != null)
      {
        // Identifier, number and name are turned into text with Convert.ToString.
        companyId = Convert.ToString(company.Identifier);
        companyNumber = Convert.ToString(company.Number);
        companyName = Convert.ToString(company.Name);
      }

      // Each field pairs a physical name from Constants.Company with its display name from
      // Constants.CompanyDisplayNames; all twelve company names are later hidden by
      // DisableInvisibleFields.
      var dmsCompanyField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.CompanyId,
          PhysicalName = Constants.Company.CompanyId,
          Value = companyId,
        };

      var dmsNumberField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.CompanyNumber,
          PhysicalName = Constants.Company.CompanyNumber,
          Value = companyNumber,
        };

      var dmsNameField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.CompanyName,
          PhysicalName = Constants.Company.CompanyName,
          Value = Convert.ToString(companyName),
        };

      // Three fields are added on every call, whether or not a company was given.
      modifiableCollection.Add(dmsCompanyField);
      modifiableCollection.Add(dmsNumberField);
      modifiableCollection.Add(dmsNameField);
    }

    /// <summary>
    /// Sets the branch values.
    /// </summary>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    /// <param name="branch">The branch.</param>
    private static void SetBranchValues(ICollection<MultiIndexValueField> modifiableCollection, IBranch branch)
    {
      // Branch values default to empty strings when no branch is given.
      string branchId = string.Empty;
      string branchNumber = string.Empty;
      string branchName = string.Empty;

      if (branch != null)
      {
        // Identifier, number and name are turned into text with Convert.ToString.
        branchId = Convert.ToString(branch.Identifier);
        branchNumber = Convert.ToString(branch.Number);
        branchName = Convert.ToString(branch.Name);
      }

      var branchIdField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.BranchId,
          PhysicalName = Constants.Company.BranchId,
          Value = Convert.ToString(branchId),
        };

      var branchNumberField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.BranchNumber,
          PhysicalName = Constants.Company.BranchNumber,
          Value = Convert.ToString(branchNumber),
        };

      var branchNameField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.BranchName,
          PhysicalName = Constants.Company.BranchName,
          Value = Convert.ToString(branchName),
        };

      // Three branch fields are added on every call.
      modifiableCollection.Add(branchIdField);
      modifiableCollection.Add(branchNumberField);
      modifiableCollection.Add(branchNameField);
    }

    /// <summary>
    /// Sets the subject group values.
    /// </summary>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    /// <param name="subjectGroup">The subject group.</param>
    private static void SetSubjectGroupValues(ICollection<MultiIndexValueField> modifiableCollection, ISubjectGroup subjectGroup)
    {
      // Subject group values default to empty strings when no subject group is given.
      string subjectGroupId = string.Empty;
      string subjectGroupNumber = string.Empty;
      string subjectGroupName = string.Empty;

      if (subjectGroup != null)
      {
        // Identifier, number and name are turned into text with Convert.ToString.
        subjectGroupId = Convert.ToString(subjectGroup.Identifier);
        subjectGroupNumber = Convert.ToString(subjectGroup.Number);
        subjectGroupName = Convert.ToString(subjectGroup.Name);
      }

      var dmsSubjectGroupField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.SubjectGroupId,
          PhysicalName = Constants.Company.SubjectGroupId,
          Value = Convert.ToString(subjectGroupId),
        };

      var dmsSubjectGroupNumberField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.SubjectGroupNumber,
          PhysicalName = Constants.Company.SubjectGroupNumber,
          Value = Convert.ToString(subjectGroupNumber),
        };

      var dmsSubjectGroupNameField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.SubjectGroupName,
          PhysicalName = Constants.Company.SubjectGroupName,
          Value = Convert.ToString(subjectGroupName),
        };

      // Three subject group fields are added on every call.
      modifiableCollection.Add(dmsSubjectGroupField);
      modifiableCollection.Add(dmsSubjectGroupNumberField);
      modifiableCollection.Add(dmsSubjectGroupNameField);
    }

    /// <summary>
    /// Sets the cost centre values.
    /// </summary>
    /// <param name="modifiableCollection">The modifiable collection.</param>
    /// <param name="costCentre">The cost centre.</param>
    private static void SetCostCentreValues(ICollection<MultiIndexValueField> modifiableCollection, ICostCentre costCentre)
    {
      // Cost centre values default to empty strings; AddCompanyInformationByClient always passes
      // null here.
      string costCentreId = string.Empty;
      string costCentreNumber = string.Empty;
      string costCentreName = string.Empty;

      if (costCentre != null)
      {
        // Identifier, number and name are turned into text with Convert.ToString.
        costCentreId = Convert.ToString(costCentre.Identifier);
        costCentreNumber = Convert.ToString(costCentre.Number);
        costCentreName = Convert.ToString(costCentre.Name);
      }

      var dmsCostCentreIdField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.CostCentreId,
          PhysicalName = Constants.Company.CostCentreId,
          Value = Convert.ToString(costCentreId),
        };

      var dmsCostCentreNumberField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.CostCentreNumber,
          PhysicalName = Constants.Company.CostCentreNumber,
          Value = Convert.ToString(costCentreNumber),
        };

      var dmsCostCentreNameField =
        new MultiIndexValueField
        {
          DisplayName = Constants.CompanyDisplayNames.CostCentreName,
          PhysicalName = Constants.Company.CostCentreName,
          Value = Convert.ToString(costCentreName),
        };

      // Three cost centre fields are added on every call, completing the twelve company fields.
      modifiableCollection.Add(dmsCostCentreIdField);
      modifiableCollection.Add(dmsCostCentreNumberField);
      modifiableCollection.Add(dmsCostCentreNameField);
    }

    /// <summary>
    /// Gets the dependant fields by DMS scenario.
    /// </summary>
    /// <returns>The dependant fields.</returns>
    private IEnumerable<string> GetDependantFieldsByDmsScenario()
    {
      // The list decides which names the client builder fills and which follow-up lookups the
      // order and case file builders run. Example: one of the three schemes gives 4 + 10 + 2 = 16
      // names, EoComfort alone gives 4 + 2 = 6, and anything else gives only the 4 client names.
      var result = new List<string>();

      // This service is resolved from the WorkItem on each call; DependentFields caches the
      // result, so that happens once per instance.
      var myConfigurationService = this.WorkItem.Services.Get<IConfigurationService>();

      // Client names are always included, which is why the client tests in the order and case file
      // builders always succeed.
      result.AddRange(this.DependentFieldsClient);

      // The scheme is compared by exact, case-sensitive string equality against three names; these
      // take both the case file and the order lists.
      if (this.SysTorderel.Scheme == "02_RA" || this.SysTorderel.Scheme == "03_STB_RA_MIT_PROGVERB" || this.SysTorderel.Scheme == "04_STB_RA_OHNE_PROGVERB")
      {
        result.AddRange(this.DependentFieldsCaseFile);
        result.AddRange(this.DependentFieldsOrder);
      }
      else if (myConfigurationService.IsMasterDataSystemEoComfort())
      {
        result.AddRange(this.DependentFieldsOrder);
      }

      return result;
    }

    /// <summary>
    /// Gets the client sorted by the given <paramref name="editingInfo"/> data.
    /// </summary>
    /// <param name="editingInfo">Editing infos for this list.</param>
    /// <param name="clients">The clients collection.</param>
    /// <returns>The sorted client collection.</returns>
    private IEnumerable<IClient> GetSortedClient(
      MultiIndexFieldEditingInfo editingInfo,
      IEnumerable<IClient> clients)
    {
      // The sort depends on which client field the dropdown belongs to.
      var listName = editingInfo.Field.PhysicalName;

      switch (listName)
      {
        // MANDANT_BEZ sorts by name with the default string comparer.
        case Constants.Client.BackendInformation.Name:
          // orders all clients in case of the ClientName in ascending order
          return clients.OrderBy(c => c.Name);
      }

      // MANDANT_NR, MANDANT_ID and MANDANT_GRUPPE all sort by the key SortOrder.OrderByNumbering
      // computes from the client number.
      return clients.OrderBy(c => SortOrder.OrderByNumbering(c.Number));
    }

    /// <summary>
    /// Gets the order sorted by the given <paramref name="editingInfo"/> data.
    /// </summary>
    /// <param name="editingInfo">Editing infos for this list.</param>
    /// <param name="orders">The orders collection.</param>
    /// <returns>The sorted order collection.</returns>
    private IEnumerable<IOrder> GetSortedOrder(
      MultiIndexFieldEditingInfo editingInfo,
      IEnumerable<IOrder> orders)
    {
      // Both order fields get the same list, sorted by YearNumber in descending order; YearNumber
      // is compared as a string, so "B-2" comes before "A-9".
      var listName = editingInfo.Field.PhysicalName;

      // orders all order including number in descending order
      return orders.OrderByDescending(o => o.YearNumber);
    }

    /// <summary>
    /// Gets the casefile sorted by the given <paramref name="editingInfo"/> data.
    /// </summary>
    /// <param name="editingInfo">Editing infos for this list.</param>
    /// <param name="casefiles">The casefiles collection.</param>
    /// <returns>The sorted order collection.</returns>
    private IEnumerable<ICaseFile> GetSortedCaseFile(
      MultiIndexFieldEditingInfo editingInfo,
      IEnumerable<ICaseFile> casefiles)
    {
      // The sort depends on which case file field the dropdown belongs to.
      var listName = editingInfo.Field.PhysicalName;

      switch (listName)
      {
        // RA_RUBRUM sorts by Rubrum, the text shown in the description column.
        case Constants.Casefile.BackendInformation.Description:
          // orders all casefiles in case of the CaseFileDescription in ascending order
          return casefiles.OrderBy(c => c.CaseFileReference.Rubrum);
      }

      // Every other case file field sorts by the reference number as a string, so "10" comes
      // before "9".
      return casefiles.OrderBy(c => c.CaseFileReference.Number);
    }

    #endregion
  }
}
