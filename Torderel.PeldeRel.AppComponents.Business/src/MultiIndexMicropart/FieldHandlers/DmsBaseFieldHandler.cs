/*
 * Shared helpers for field handlers in the indexing dialog: argument guards, lookup of a dependent
 * field, reading a field's value as text, and filling a DataSet with a one-column table built from
 * a '|'-separated value list. The state handler and the data-access service are fetched from the
 * WorkItem's services on first use and then cached. GetDependentField first tries a lookup
 * supplied by the caller, such as the state handler's ValueFieldDictionary, and otherwise falls
 * back to the field definitions. MakeListOfValuesFromValueList splits and trims the list, rebuilds
 * the DataSet's tables, then adds one row per value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  /// <summary>
  /// base-class from where all field-handler inherits...
  /// </summary>
  public abstract class DmsBaseFieldHandler : DmsBaseMicropartService
  {
    #region fields

    private IDmsMultiIndexStateHandler _stateHandler;
    private IDmsDataModelAccessService _dataAccessService;

    // internal consts...
    private const char ValueDelimiter = '|';
    private const string ValuesTable = "Werteliste";
    private const string ValueColumn = "Wert";

    #endregion fields

    #region properties

    /// <summary>
    /// StateHandler...
    /// </summary>
    private IDmsMultiIndexStateHandler StateHandler
    {
      get
      {
        if (_stateHandler == null)
        {
          // The service is cached once Get returns it; a null result is not cached, so the lookup
          // repeats on the next access.
          _stateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>();
        }

        return _stateHandler;
      }
    }

    /// <summary>
    /// DmsDataModelAccess-Service
    /// </summary>
    protected IDmsDataModelAccessService DataAccessService
    {
      get
      {
        if (_dataAccessService == null)
        {
          _dataAccessService = WorkItem.Services.Get<IDmsDataModelAccessService>();
        }

        return _dataAccessService;
      }
    }

    #endregion properties

    #region methods

    /// <summary>
    /// small guard-functionality...
    /// </summary>
    /// <param name="editingInfo"></param>
    protected void GuardEditingInfo(MultiIndexFieldEditingInfo editingInfo)
    {
      // Rejects a missing info, a missing field or an empty physical name, the key that all field
      // lookups here depend on.
      if (editingInfo == null)
      {
        throw new ArgumentNullException("editingInfo", "NO editing-info given!");
      }

      if (editingInfo.Field == null)
      {
        throw new ArgumentException("Field is missing <null>");
      }

      if (string.IsNullOrEmpty(editingInfo.Field.PhysicalName) == true)
      {
        throw new ArgumentException("NO physical-name!");
      }
    }

    /// <summary>
    /// generally guards current-field...
    /// </summary>
    /// <param name="currentField"></param>
    protected void GuardCurrentField(MultiIndexField currentField)
    {
      if (currentField == null)
      {
        throw new ArgumentNullException("currentField", "NO current-field given!");
      }

      if (string.IsNullOrEmpty(currentField.PhysicalName) == true)
      {
        throw new ArgumentException("NO physical-name for field!");
      }
    }

    /// <summary>
    /// make-list of values from value-list-string...
    /// </summary>
    /// <param name="dataSource"></param>
    /// <param name="valueList"></param>
    protected void MakeListOfValuesFromValueList(DataSet dataSource, string valueList)
    {
      // Both arguments are checked before anything changes, so a bad call leaves the DataSet
      // untouched.
      if (dataSource == null)
      {
        throw new ArgumentNullException("dataSource", "NO dataSource given!");
      }

      if (string.IsNullOrEmpty(valueList) == true)
      {
        throw new ArgumentNullException("valueList", "NO value-list given!");
      }

      // Values are parsed and checked first, so a list like "||" throws before
      // InitializeDataTable clears the tables.
      string[] pureValues = GetPureValues(valueList);
      if (pureValues.Length == 0)
      {
        throw new ArgumentNullException("pureValues", "NO pure values (<null> or empty)");
      }

      InitializeDataTable(dataSource);
      AddPureValuesToDataTable(dataSource, pureValues);
    }

    /// <summary>
    /// gets the dependent field...
    /// </summary>
    /// <remarks>
    /// if dictionary is given, the corresponding value is gotten...
    /// otherwise, the physical-name have to correspond with "any" field from the actual multi-index-document...
    /// </remarks>
    /// <param name="physicalName"></param>
    /// <param name="valueFields"></param>
    /// <returns></returns>
    protected MultiIndexValueField GetDependentField(string physicalName, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      MultiIndexValueField returnValue = null;
      if (string.IsNullOrEmpty(physicalName) == true)
      {
        throw new ArgumentNullException("physicalName", "NO physical-name given!");
      }

      // A null lookup is allowed and just skips this step.
      if (valueFields != null && valueFields.ContainsKey(physicalName) == true)
      {
        returnValue = valueFields[physicalName];
      }

      // Falls back to the state handler's field definitions; SingleOrDefault throws if two
      // definitions share the physical name, and null is returned when none matches.
      if (returnValue == null)
      {
        // search within all fields...
        MultiIndexField field = (from f in StateHandler.FieldsCollection where string.Equals(f.PhysicalName, physicalName, StringComparison.Ordinal) == true select f).SingleOrDefault();
        if (field != null)
        {
          // A fresh value field is built from the definition and is not added to any group here,
          // so values set on it stay outside the state handler.
          returnValue = new MultiIndexValueField(field);
        }
      }

      return returnValue;
    }

    /// <summary>
    /// gets value from value-object...
    /// </summary>
    /// <param name="currentField"></param>
    /// <returns></returns>
    protected string GetValueFromValueObject(MultiIndexValueField currentField)
    {
      string returnValue = null;

      GuardCurrentField(currentField);

      // Value wins when non-empty; an empty string falls through to ValueObject.ToString(), and
      // null is returned when both are missing.
      if (string.IsNullOrEmpty(currentField.Value) == false)
      {
        returnValue = currentField.Value;
      }
      else if (currentField.ValueObject != null)
      {
        returnValue = currentField.ValueObject.ToString();
      }

      return returnValue;
    }
    #endregion methods

    #region private methods

    /// <summary>
    /// helping method to get the value within the value-list...
    /// </summary>
    /// <param name="valueList"></param>
    /// <returns></returns>
    private static string[] GetPureValues(string valueList)
    {
      if (string.IsNullOrEmpty(valueList) == true)
        throw new ArgumentNullException("valueList", "NO value-list given!");

      // Example: "A | B||C " splits into "A ", " B", "", "C ", and the query below turns that into
      // "A", "B", "C".
      string[] values = valueList.Split(new[] { ValueDelimiter });
      // Empty and whitespace-only segments such as " " are dropped before Trim.
      string[] pureValues = (from basicValue in values
                             where string.IsNullOrWhiteSpace(basicValue) == false
                             select basicValue.Trim()).ToArray();
      return pureValues;
    }

    /// <summary>
    /// Beschreibung von InitializeDataTable
    /// </summary>
    /// <param name="dataSource"></param>
    private void InitializeDataTable(DataSet dataSource)
    {
      if (dataSource == null)
      {
        throw new ArgumentNullException("dataSource", "NO dataSource (DataSet) given!");
      }

      // All existing tables are removed, not only an earlier value table, so Tables[0] is always
      // the new table that AddPureValuesToDataTable writes to.
      if (dataSource.Tables.Count > 0)
      {
        dataSource.Tables.Clear();
      }

      // setup...
      dataSource.Tables.Add(ValuesTable);
      // The table has a single string column, and each value becomes one row in it.
      dataSource.Tables[0].Columns.Add(ValueColumn, typeof(string));
    }

    /// <summary>
    /// add pure value(s) to DataTable...
    /// </summary>
    /// <param name="dataSource"></param>
    /// <param name="pureValues"></param>
    private void AddPureValuesToDataTable(DataSet dataSource, string[] pureValues)
    {
      if (dataSource == null)
      {
        throw new ArgumentNullException("dataSource", "NO dataSource (DataSet) given!");
      }

      // An empty array throws as well as null.
      if (pureValues == null || pureValues.Length == 0)
      {
        throw new ArgumentNullException("pureValues", "NO pure values (<null> or empty)");
      }

      foreach (string pureValue in pureValues)
      {
        // NewRow builds the row from the table's schema, so the column assigned next exists.
        DataRow row = dataSource.Tables[0].NewRow();
        row[ValueColumn] = pureValue;

        dataSource.Tables[0].Rows.Add(row);
      }
    }
    #endregion private methods
  }
}
