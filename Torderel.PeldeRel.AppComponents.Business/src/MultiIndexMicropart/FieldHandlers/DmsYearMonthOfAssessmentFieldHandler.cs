/*
 * Supplies the editing setup and value checks for the year and assessment-period fields of one
 * field group. Initial editing info is looked up in a table keyed by physical name, and only VM
 * has an entry. That entry rebuilds the passed DataSet as one table of codes and labels for
 * months, quarters and half-years, then sets the display member and the list flag. Validation
 * handles only VJ, through a year validator that is created lazily. The class carries its own
 * guard methods and lets exceptions pass through without logging or wrapping them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  /// <summary>
  /// Bearbeitungsdialog für TBN-Typ 105: 'Jahr - Veranlagungszeitraum'
  /// </summary>
  public sealed class DmsYearMonthOfAssessmentFieldHandler : DmsBaseMicropartService,
                                                             IMultiIndexFieldHandler,
                                                             IMultiIndexFieldValueValidator
  {
    private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";

    /// <summary>
    /// Table and column names; InitializeValueListForMonthOfAssessment writes by column index, so
    /// the columns must stay in the order Wert, then Bezeichnung.
    /// </summary>
    private const string AssessmentMonth = "Veranlagungsmonat";
    private const string MonthColumnValue = "Wert";
    private const string MonthColumnName = "Bezeichnung";

    /// <summary>
    /// The stored codes are '01' to '12' for months, '41' to '44' for quarters and '21' to '22' for
    /// half-years; the list keeps this order, so rows come months first, then quarters, then
    /// half-years.
    /// </summary>
    private static readonly List<Tuple<string, string>> ValueList = new List<Tuple<string, string>>
                                                                     {
                                                                       new Tuple<string, string>("01", "Januar"),
                                                                       new Tuple<string, string>("02", "Februar"),
                                                                       new Tuple<string, string>("03", "März"),
                                                                       new Tuple<string, string>("04", "April"),
                                                                       new Tuple<string, string>("05", "Mai"),
                                                                       new Tuple<string, string>("06", "Juni"),
                                                                       new Tuple<string, string>("07", "Juli"),
                                                                       new Tuple<string, string>("08", "August"),
                                                                       new Tuple<string, string>("09", "September"),
                                                                       new Tuple<string, string>("10", "Oktober"),
                                                                       new Tuple<string, string>("11", "November"),
                                                                       new Tuple<string, string>("12", "Dezember"),
                                                                       new Tuple<string, string>("41", "1. Quartal"),
                                                                       new Tuple<string, string>("42", "2. Quartal"),
                                                                       new Tuple<string, string>("43", "3. Quartal"),
                                                                       new Tuple<string, string>("44", "4. Quartal"),
                                                                       new Tuple<string, string>("21", "1. Halbjahr"),
                                                                       new Tuple<string, string>("22", "2. Halbjahr")
                                                                     };
    /// <summary>
    /// Built once by EditingInfoStrategies the first time it is read.
    /// </summary>
    private IDictionary<string, Action<MultiIndexFieldEditingInfo>> _editingInfoStrategies;
    /// <summary>
    /// Created on first use by YearValidator and reused for every later VJ check.
    /// </summary>
    private DmsYearValidator _yearValidator;

    #region IMultiIndexFieldHandler Implementierung

    /// <summary>
    /// Diese Methode liefert die Initialen Informationen zum bearbeiten eines Feldes.
    /// </summary>
    /// <param name="editingInfo">Hier werden die InitialInfo füllig geliefert</param>
    /// <param name="valueFields">Die Gesamte Wertefeld Liste zur Bearbeitung</param>
    public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // Guarded first, because both the recorder scope and the strategy lookup read
      // editingInfo.Field.PhysicalName.
      GuardEditingInfo(editingInfo);
      using (var recorder = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.MultiIndexDialog.FieldHandlersModule.YearMonthAssessmentGetInitialEditingInfo,
                                                    editingInfo.Field.PhysicalName, TraceCategory, this))
      {
        // Null for any name that has no entry, for example VJ, and editingInfo is then left
        // unchanged.
        var editingStrategy = GetEditingStrategyForField(editingInfo.Field.PhysicalName);

        recorder.RecordInformation(editingStrategy != null ? "OK" : "<null>");
        if (editingStrategy != null)
        {
          editingStrategy.Invoke(editingInfo);
        }
      }
    }

    /// <summary>
    /// Diese Methode liefert die Feldwert-Gruppe bzw. Das zum Speichern/Anzeigen zu verwendene Valuefeld.
    /// </summary>
    /// <param name="currentField">Das aktuelle Wertefeld von dem die Feldwert-Gruppe ermittelt werden soll.</param>
    /// <param name="valueFields">Die Gesamte Wertefeld Liste zur Bearbeitung</param>
    /// <returns>Die Feldwertgruppe für das Feldhandling.</returns>
    public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardCurrentField(currentField);
      MultiIndexValueFieldGroup result;
      using (var recorder = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.MultiIndexDialog.FieldHandlersModule.YearMonthAssessmentGetValueFieldGroup,
                                                    currentField.PhysicalName,
                                                    TraceCategory, this))
      {
        // Always a group of one field; valueFields is never consulted.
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

    #region IMultiIndexFieldValueValidator Implementierung

    /// <summary>
    /// Interface zum Prüfen der Eingebegen - Werte ob ein Feld einen gültigen Wert enthält
    /// </summary>
    /// <param name="field">Das zu prüfende Feld.</param>
    /// <param name="fieldValue">Wert des Feldes, welches geprüft werden soll.</param>
    /// <returns>Liefert das Ergebnis der Prüfung (gültig).</returns>
    public bool ValidateValueForField(MultiIndexField field, string fieldValue)
    {
      // Starts as false, so any field other than VJ counts as invalid and no message is shown.
      bool valid = false;

      if (field == null)
      {
        throw new ArgumentNullException("field", "NO field given");
      }

      if (string.Equals(field.PhysicalName, "VJ", StringComparison.Ordinal))
      {
        valid = YearValidator.ValidateFieldValue(field, fieldValue);
      }

      return valid;
    }

    #endregion

    #region Eigenschaften

    /// <summary>
    /// Builds the map on first read and returns the same instance afterwards. String keys use the
    /// dictionary's default ordinal, case-sensitive comparison, so 'vm' has no strategy; another
    /// field needs its own entry here.
    /// </summary>
    private IDictionary<string, Action<MultiIndexFieldEditingInfo>> EditingInfoStrategies => LazyInitializer.EnsureInitialized(ref _editingInfoStrategies, () => new Dictionary<string, Action<MultiIndexFieldEditingInfo>>
                                                                                                                                                {
                                                                                                                                                  // monat
                                                                                                                                                  {
                                                                                                                                                    "VM", InitializeEditingInfoForMonth
                                                                                                                                                  }
                                                                                                                                                });

    /// <summary>
    /// Created with this service's WorkItem the first time it is needed and then reused.
    /// </summary>
    private DmsYearValidator YearValidator
    {
      get
      {
        if (_yearValidator == null)
        {
          _yearValidator = new DmsYearValidator(WorkItem);
        }
        return _yearValidator;
      }
    }

    #endregion

    #region Methoden

    /// <summary>
    /// A null editingInfo throws ArgumentNullException; a missing Field or an empty physical name
    /// throws ArgumentException.
    /// </summary>
    private void GuardEditingInfo(MultiIndexFieldEditingInfo editingInfo)
    {
      if (editingInfo == null)
      {
        throw new ArgumentNullException("editingInfo", "NO editing-info given!");
      }

      if (editingInfo.Field == null)
      {
        throw new ArgumentException("Field is missing <null>");
      }

      if (string.IsNullOrEmpty(editingInfo.Field.PhysicalName))
      {
        throw new ArgumentException("NO physical-name!");
      }
    }

    /// <summary>
    /// A null field throws ArgumentNullException; an empty physical name throws ArgumentException,
    /// so the recorder scope always gets a name.
    /// </summary>
    private void GuardCurrentField(MultiIndexValueField currentField)
    {
      if (currentField == null)
      {
        throw new ArgumentNullException("currentField", "NO current-field given!");
      }

      if (string.IsNullOrEmpty(currentField.PhysicalName))
      {
        throw new ArgumentException("NO physical-name for field!");
      }
    }

    private Action<MultiIndexFieldEditingInfo> GetEditingStrategyForField(string physicalName)
    {
      Action<MultiIndexFieldEditingInfo> strategyForField = null;

      // An empty name also throws ArgumentNullException, not only null; callers here pass a name
      // that GuardEditingInfo has already checked.
      if (string.IsNullOrEmpty(physicalName))
      {
        throw new ArgumentNullException("physicalName", "NO physical-name given!");
      }

      // Checking ContainsKey before indexing means an unmapped name yields null instead of
      // throwing KeyNotFoundException.
      if (EditingInfoStrategies.ContainsKey(physicalName))
      {
        strategyForField = EditingInfoStrategies[physicalName];
      }
      return strategyForField;
    }

    /// <summary>
    /// The order matters: the table is created before rows are added, and the display member and
    /// list flag are set last.
    /// </summary>
    private void InitializeEditingInfoForMonth(MultiIndexFieldEditingInfo editingInfo)
    {
      if (editingInfo == null)
      {
        throw new ArgumentNullException("editingInfo", "NO editing-info given!");
      }

      // ListOfValues befüllen
      InitializeDataTableForMonthOfAssessment(editingInfo.ListOfValues);

      // die Liste der Veranlagungsmonate
      InitializeValueListForMonthOfAssessment(editingInfo.ListOfValues);

      // weitere Information
      InitializeFurtherInfo(editingInfo);
    }

    private void InitializeDataTableForMonthOfAssessment(DataSet presetData)
    {
      string[] columns =
      {
        MonthColumnValue, MonthColumnName
      };

      if (presetData == null)
      {
        throw new ArgumentNullException("presetData", "NO preset-data (DataSet) given!");
      }

      // Drops all existing tables so the new table becomes Tables[0], which is where the row fill
      // writes.
      if (presetData.Tables.Count > 0)
      {
        presetData.Tables.Clear();
      }

      presetData.Tables.Add(AssessmentMonth);

      foreach (var columnName in columns)
      {
        presetData.Tables[0].Columns.Add(columnName, typeof (string));
      }
    }

    private void InitializeValueListForMonthOfAssessment(DataSet presetData)
    {
      if (presetData == null)
      {
        throw new ArgumentNullException("presetData", "NO preset-data (DataSet) given!");
      }

      // Adds one row per ValueList entry, eighteen rows in all, with the code in column 0 and the
      // label in column 1.
      foreach (var currItem in ValueList)
      {
        var entryRow = presetData.Tables[0].NewRow();
        entryRow[0] = currItem.Item1;
        entryRow[1] = currItem.Item2;
        presetData.Tables[0].Rows.Add(entryRow);
      }
    }

    private void InitializeFurtherInfo(MultiIndexFieldEditingInfo editingInfo)
    {
      if (editingInfo == null)
      {
        throw new ArgumentNullException("editingInfo", "NO editing-info given!");
      }

      // The code column 'Wert' becomes the display member, so for example '41' is used rather than
      // '1. Quartal'.
      editingInfo.DisplayMember = MonthColumnValue;
      editingInfo.ListSet = true;
    }

    #endregion
  }
}
