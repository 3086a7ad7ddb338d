/*
 * Checks a full date field. A null or empty value is valid. Otherwise the text must parse as a
 * DateTime, and when inFuture is set the date may not lie before today. A value that fails to
 * parse is always invalid; a separate check only decides which message appears. That check singles
 * out day 29 of month 2, so that a year that is not a leap year gets its own message instead of
 * the generic one. In the messages, the field name falls back to 'Datum' when none is given.
 */
using System;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators
{
  /// <summary>
  /// Class which validates a full date field.
  /// </summary>
  internal sealed class DmsFullDateValidator : DmsBaseValidator
  {
    internal DmsFullDateValidator(WorkItem workItem)
      : base(workItem)
    {
    }

    #region Methoden

    /// <summary>
    /// Validates the current date value of a field.
    /// </summary>
    /// <param name="field">Field to validate</param>
    /// <param name="fieldValue">Current Value of field</param>
    /// <param name="nameOfDateField">Name of date field</param>
    /// <returns>Returns if validation successful or not</returns>
    internal bool ValidateFieldValue(MultiIndexField field, string fieldValue, string nameOfDateField, bool inFuture = false)
    {
      if (field == null)
      {
        throw new ArgumentNullException("field", "NO field given!");
      }
      bool result;

      if (!string.IsNullOrEmpty(fieldValue))
      {
        result = CheckFullDate(fieldValue, nameOfDateField, inFuture);
      }
      else
      {
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Checks the full date value.
    /// </summary>
    /// <param name="fieldValue">Value of field</param>
    /// <param name="nameOfDateField">Name of date column</param>
    /// <param name="inFuture">Is the date allowed in the future?</param>
    /// <returns>Returns if checking was successful or not</returns>
    private bool CheckFullDate(string fieldValue, string nameOfDateField, bool inFuture)
    {
      if (string.IsNullOrEmpty(fieldValue))
      {
        throw new ArgumentNullException("fieldValue", "NO fieldValue given!");
      }
      DateTime fullDateValue;
      // Parses with the formats of the current culture, so which texts count as dates depends on
      // the culture the program runs under.
      bool isValid = DateTime.TryParse(fieldValue, out fullDateValue);
      
      if (isValid)
      {
        // DateTime.Today is midnight, so a date-only value for today passes and only earlier days
        // are rejected; the message carries the field name and today's short date.
        if (inFuture && fullDateValue < DateTime.Today)
        {
          isValid = false;
          MessageManager.Show("DMS89557", GetNameOfDateField(nameOfDateField), DateTime.Today.ToShortDateString());
        }
      }
      else
      {
        // Sonderregel für den 29.02. eines Jahres.
        // Nehme den per Regulärem Ausdruck zerlegten Tages- und Monat-Teil aus einem Datums-String vom Typ [tt.MM.JJJJ].
        // Normalisiert diesen Teile in Integer und prüft ob es sich um den 29.02. handelt.
        // Wenn ja, prüfe das Jahr auf den Wert IsLeapYear(value) == true anstatt einfach nur zu
        // versuchen diesen Datumswert in ein DateTime umzuwandeln, da dies natürlich zu Fehlschlagen führt.

        if (!IsLeapYearUseCase(fieldValue, GetNameOfDateField(nameOfDateField)))
        {
          // The generic message uses the same 'Datum' fallback for the field name as the other
          // two messages.
          MessageManager.Show("DMS89556", GetNameOfDateField(nameOfDateField));
        }
      }
      // isValid stays false for every value that cannot be parsed, the 29.02 case included;
      // IsLeapYearUseCase only changes which message is shown.
      return isValid;
    }

    /// <summary>
    /// Returns an specified name identifier if name for date column is empty or not exists (initial value is 'Datum').
    /// </summary>
    /// <param name="nameOfDateField">Name of date column</param>
    /// <returns>Name of date column</returns>
    private string GetNameOfDateField(string nameOfDateField)
    {
      // A null or empty name becomes 'Datum', which also means IsLeapYearUseCase never gets an
      // empty name from CheckFullDate.
      nameOfDateField = !string.IsNullOrEmpty(nameOfDateField) ? nameOfDateField : "Datum";
      return nameOfDateField;
    }

    /// <summary>
    /// Checks validation for special date value 29.02 on a year.
    /// </summary>
    /// <param name="fieldValue">Value of field</param>
    /// <param name="nameOfDateField">Name of date column</param>
    /// <returns>Is validation for special date value 29.02. successful or not</returns>
    private bool IsLeapYearUseCase(string fieldValue, string nameOfDateField)
    {
      bool isInputValid = false;
      if (string.IsNullOrEmpty(fieldValue))
      {
        throw new ArgumentNullException("fieldValue", "NO fieldValue given!");
      }

      if (string.IsNullOrEmpty(nameOfDateField))
      {
        throw new ArgumentNullException("nameOfDateField", "NO nameOfDateField given!");
      }
      // Nehme den per Regulärem Ausdruck zerlegten Tages- und Monat-Teil aus einem Datums-String vom Typ [tt.MM.JJJJ].
      // Normalisiert diesen Teile in Integer und prüft ob es sich um den 29.02. handelt.
      // Wenn ja, prüfe das Jahr auf den Wert IsLeapYear(value) == true anstatt einfach nur zu
      // versuchen diesen Datumswert in ein DateTime umzuwandeln, da dies natürlich zu Fehlschlagen führt.
      // Jetzt zerlege mal diesen String eines Datums.

      int day, month, year;
      // Splits on '.' and needs exactly three parts. Day and month are tested for 29 and 2 before
      // the year is parsed, so a value like '29.2.' followed by the year 2023 matches, and because
      // 2023 is not a leap year, DMS89558 is shown with the field name and the year.
      var parts = fieldValue.Split('.');
      if (parts.Length == 3
          && int.TryParse(parts[0], out day)
          && int.TryParse(parts[1], out month)
          // Jetzt prüfen wir nicht - wie in der Spec zum VB.NET noch vorgesehen - das Jahr, ob dies alle 4oder nur 2 Stellen hat.
          // Wir gehen davon aus, dass der User korrekt tippt und prüfen quasi nur noch auf das 29.02.
          && day == 29
          && month == 2
          && int.TryParse(parts[2], out year)
          && year >= 1 && year <= 9999)
      {
        // True here means the 29.02 pattern was recognised, so the caller skips its generic
        // message; for a leap year no message is shown at all.
        isInputValid = true;
        if (!DateTime.IsLeapYear(year))
        {
          // Es wird gemeldet, dass der Benutzer wohl ein Schaltjahr eingegeben hat, dieses aber ungültig ist.
          MessageManager.Show("DMS89558", nameOfDateField, year);
        }
      }
      // Any other shape, such as day 31 with month 4 or a value joined with '-', returns false,
      // and the caller then shows DMS89556.
      return isInputValid;
    }
    #endregion
  }
}
