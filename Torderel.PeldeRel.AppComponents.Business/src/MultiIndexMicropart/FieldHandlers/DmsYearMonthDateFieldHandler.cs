/*
 * Supplies the editing setup and value checks for a month, year and date field group in the
 * indexing dialog. When the dialog asks for initial editing info, only a field whose physical name
 * is exactly MONAT gets a pick list. For that field the passed DataSet is emptied, refilled with
 * one table of month numbers and names, and the display member is set. Validation handles only the
 * JAHR field and hands it to a year validator that is created lazily; every other field name
 * yields false. Failures other than system exceptions are logged and surfaced as
 * DmsAppComponentsBusinessException.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  /// <summary>
  /// Bearbeitungsdialog für TBN-Typ 102: 'Monat - Jahr - Datum'
  /// </summary>
  public sealed class DmsYearMonthDateFieldHandler : DmsBaseFieldHandler,
                                                     IMultiIndexFieldHandler,
                                                     IMultiIndexFieldValueValidator
  {
    private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";

    /// <summary>
    /// Table and column names for the month pick list; the literal display member set in
    /// SetDisplayMemberForMonth matches ColumnMonthNumber's value, so the two must be changed
    /// together.
    /// </summary>
    private const string MonthDataTable = "MonthDataTable";
    private const string ColumnMonthNumber = "Monat";
    private const string ColumnMonthName = "Name";
    /// <summary>
    /// The two-digit keys keep the stored value fixed-width, from '01' to '12'; the values are the
    /// month names placed in the second column.
    /// </summary>
    private static readonly IDictionary<string, string> Months = new Dictionary<string, string>
                                                                 {
                                                                   {"01", "Januar"},
                                                                   {"02", "Februar"},
                                                                   {"03", "März"},
                                                                   {"04", "April"},
                                                                   {"05", "Mai"},
                                                                   {"06", "Juni"},
                                                                   {"07", "Juli"},
                                                                   {"08", "August"},
                                                                   {"09", "September"},
                                                                   {"10", "Oktober"},
                                                                   {"11", "November"},
                                                                   {"12", "Dezember"}
                                                               };
    /// <summary>
    /// Created on first use by YearValidator and then reused for every later check this handler
    /// makes.
    /// </summary>
    private DmsYearValidator _yearValidator;
    #region IMultiIndexFieldHandler Implementierung

    /// <summary>
    /// Diese Methode liefert die Initialen Informationen zum bearbeiten eines Feldes.
    /// </summary>
    /// <param name="editingInfo">Hier werden die InitialInfo füllig geliefert</param>
    /// <param name="valueFields">Die Gesamte Werefeld Liste zur Bearbeitung</param>
    public void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      // Checked before the recorder scope opens, because the scope reads
      // editingInfo.Field.PhysicalName.
      GuardEditingInfo(editingInfo);
      using (var recorder = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.MultiIndexDialog.FieldHandlersModule.YearMonthDateGetInitialEditingInfo,
                                                    editingInfo.Field.PhysicalName, TraceCategory, this))
      {
        try
        {
          // MONAT
          if (string.Equals(editingInfo.Field.PhysicalName, "MONAT", StringComparison.Ordinal))
          {
            // The match is ordinal and case-sensitive, so 'Monat' or 'monat' skips this branch and
            // leaves editingInfo unchanged, as every other field does. The table is built before
            // the rows are added because AddMonthData writes into Tables[0].
            CreateEditingInfoForMonat(editingInfo);
            SetDisplayMemberForMonth(editingInfo);
            recorder.RecordInformation("field 'MONAT' ok");
          }
        }
        catch (Exception ex)
        {
          // System exceptions are rethrown untouched and are not logged; every other exception is
          // recorded first.
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Error, OpCodes.MultiIndexDialog.FieldHandlersModule.YearMonthDateGetInitialEditingInfo, TraceCategory, ex);
          // An exception that is already a business exception is rethrown as is instead of being
          // wrapped a second time.
          if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
          {
            throw;
          }

          // Any other failure is wrapped with its cause as the inner exception, so callers only
          // ever see DmsAppComponentsBusinessException or a system exception.
          throw new DmsAppComponentsBusinessException("ERROR in GetInitialEditingInfo (year - month - date)", ex);
        }
      }
    }

    /// <summary>
    /// Diese Methode liefert die Feldwert-Gruppe bzw. das zum Speichern/Anzeigen zu verwendete ValueFeld.
    /// </summary>
    /// <param name="currentField">Das aktuelle Wertefeld von dem die Feldwert-Gruppe ermittelt werden soll.</param>
    /// <param name="valueFields">Die Gesamte Werefeld Liste zur Bearbeitung</param>
    /// <returns>Die Feldwertgruppe für das Feldhandling.</returns>
    public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardCurrentField(currentField);
      MultiIndexValueFieldGroup result;
      using (var recorder = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.MultiIndexDialog.FieldHandlersModule.YearMonthDateGetValueFieldGroup, currentField.PhysicalName,
                                                    TraceCategory, this))
      {
        try
        {
          // The group always holds just the passed field; valueFields is never consulted, so no
          // other field is stored or shown together with this one.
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

          DmsRecorder.RecordError(Reasons.Error, OpCodes.MultiIndexDialog.FieldHandlersModule.YearMonthDateGetValueFieldGroup, TraceCategory, ex);
          if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
          {
            throw;
          }

          throw new DmsAppComponentsBusinessException("ERROR in GetValueFieldGroup (year - month - date)", ex);
        }

        // Reached only when the group was built; a thrown exception leaves the scope without a
        // return value.
        recorder.SetScopeReturnValue("result-group OK");
      }
      return result;
    }
    #endregion

    #region IMultiIndexFieldValueValidator Implementierung

    /// <summary>
    /// Interface zum Prüfen der Eingebegen - Werte ob ein Feld einen gültigen Wert enthält
    /// </summary>
    /// <param name="field">das zu prüfende Feld</param>
    /// <param name="fieldValue">Wert des Feldes, welches geprüft werden soll</param>
    /// <returns>Liefert das Ergebnis der Prüfung (gültig)</returns>
    public bool ValidateValueForField(MultiIndexField field, string fieldValue)
    {
      // Starts as false, so any field other than JAHR is reported invalid and no message is shown.
      bool valid = false;

      if (field == null)
      {
        throw new ArgumentNullException("field", "NO field given");
      }

      if (string.Equals(field.PhysicalName, "JAHR", StringComparison.Ordinal))
      {
        // There a null or empty value counts as valid; a non-empty value is split on ';' and each
        // part is checked as a four-digit year.
        valid = YearValidator.ValidateFieldValue(field, fieldValue);
      }

      return valid;
    }

    #endregion

    #region Eigenschaften

    private DmsYearValidator YearValidator
    {
      get
      {
        // Uses the WorkItem of the base handler; the validator is created once per handler
        // instance.
        if (_yearValidator == null)
        {
          _yearValidator = new DmsYearValidator(WorkItem);
        }
        return _yearValidator;
      }
    }

    #endregion

    #region Methoden
    
    #region ... für Monat-Feld

    /// <summary>
    /// Erzeugt die Editing-Information für Monatsfeld.
    /// </summary>
    /// <param name="editingInfo">Editing-Information, die zu "befüllen" ist.</param>
    private void CreateEditingInfoForMonat(MultiIndexFieldEditingInfo editingInfo)
    {
      GuardEditingInfo(editingInfo);

      // The order matters: CreateMonthDataTable replaces all tables so that the month table sits
      // at index 0, which is where AddMonthData writes.
      CreateMonthDataTable(editingInfo.ListOfValues);
      AddMonthData(editingInfo.ListOfValues);

      editingInfo.ListSet = true;
    }

    /// <summary>
    /// Erzeugt die Liste der Monate.
    /// </summary>
    /// <param name="dataSet">Dataset für Liste der Monate.</param>
    private void CreateMonthDataTable(DataSet dataSet)
    {
      if (dataSet == null)
      {
        throw new ArgumentNullException("dataSet", "NO dataset given!");
      }

      // Existing tables are dropped, so repeated calls never stack up tables or rows, and the new
      // table is always Tables[0].
      if (dataSet.Tables.Count > 0)
      {
        dataSet.Tables.Clear();
      }

      dataSet.Tables.Add(MonthDataTable);
      dataSet.Tables[0].Columns.Add(ColumnMonthNumber, typeof (string));
      dataSet.Tables[0].Columns.Add(ColumnMonthName, typeof (string));
    }

    /// <summary>
    /// Befüllt die Datenstruktur mit den Monaten des Jahres.
    /// </summary>
    /// <param name="dataSet">Daten-Struktur, die zu "befüllen" ist.</param>
    private void AddMonthData(DataSet dataSet)
    {
      if (dataSet == null)
      {
        throw new ArgumentNullException("dataSet", "NO dataset given!");
      }

      // Adds one row per Months entry, twelve rows in all, with the number in 'Monat' and the name
      // in 'Name'.
      foreach (var currMonth in Months)
      {
        var newMonthRow = dataSet.Tables[0].NewRow();
        newMonthRow[ColumnMonthNumber] = currMonth.Key;
        newMonthRow[ColumnMonthName] = currMonth.Value;
        dataSet.Tables[0].Rows.Add(newMonthRow);
      }
    }

    /// <summary>
    /// Setzt den Anzeigenamen für Monat.
    /// </summary>
    /// <param name="editingInfo">Editing-Information, die zu "befüllen" ist.</param>
    private void SetDisplayMemberForMonth(MultiIndexFieldEditingInfo editingInfo)
    {
      GuardEditingInfo(editingInfo);
      // This is the same literal as ColumnMonthNumber, so the two-digit number column, for example
      // '03', becomes the display member rather than the name 'März'.
      editingInfo.DisplayMember = "Monat";
    }

    #endregion

    #endregion
  }
}
