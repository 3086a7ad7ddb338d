/*
 * Checks a year field that may hold one year or several years separated by ';'. A null or empty
 * value is valid. Otherwise the value is split, each part is trimmed and blank parts are dropped.
 * Each remaining part must be exactly four characters long, numeric, and between 1966 and 2065.
 * The first part that fails stops the check and shows one message, chosen by the kind of failure
 * and by whether the list has one part or several.
 */
using System;
using System.Linq;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators
{
  /// <summary>
  /// Class which validates a year field.
  /// </summary>
  internal sealed class DmsYearValidator : DmsBaseValidator
  {
    internal DmsYearValidator(WorkItem workItem)
      : base(workItem)
    {
    }

    #region Methoden
    
    /// <summary>
    /// Interface zum Prüfen der Eingabe - Werte ob ein Feld einen gültigen Wert enthält.
    /// </summary>
    /// <param name="field">Das zu prüfende Feld.</param>
    /// <param name="fieldValue">Wert des Feldes, welches geprüft werden soll.</param>
    /// <returns>Liefert das Ergebnis der Prüfung (gültig).</returns>
    internal bool ValidateFieldValue(MultiIndexField field, string fieldValue)
    {
      bool valid = false;

      if (field == null)
      {
        throw new ArgumentNullException("field", "NO field given");
      }

      if (!string.IsNullOrEmpty(fieldValue))
      {
        var yearNumberParts = GetYearNumberParts(fieldValue);
        // A value made only of separators and blanks, such as ' ; ', leaves zero parts and gets
        // the format message DMS89550 together with the raw input.
        if (yearNumberParts != null && yearNumberParts.Length > 0)
        {
          valid = CheckYearNumberParts(yearNumberParts);
        }
        else
        {
          ShowInvalidFormatMessage(fieldValue);
        }
      }
      else
      {
        // A null or empty value counts as valid, so the field may be left blank.
        valid = true;
      }

      return valid;
    }

    /// <summary>
    /// Liefert die Jahresteile (Split nach ;-Trennzeichen) ggf getrimmt.
    /// </summary>
    /// <param name="fieldValue">Absatz-Teil.</param>
    /// <returns>Die Jahresteile (Split nach ;-Trennzeichen) ggf getrimmt.</returns>
    private string[] GetYearNumberParts(string fieldValue)
    {
      string[] parts = null;

      if (!string.IsNullOrEmpty(fieldValue))
      {
        parts = fieldValue.Split(new[]
                                 {
                                   ';'
                                 });
        // Trims each part and drops the empty ones; for example '2001; ;1999 ' becomes ['2001',
        // '1999'].
        parts = parts.Select(part => new
                                     {
                                       part, yearPart = part.Trim()
                                     })
                     .Where(a => !string.IsNullOrEmpty(a.yearPart))
                     .Select(a => a.yearPart)
                     .ToArray();
      }
      return parts;
    }
    
    /// <summary>
    /// Zeigt die Meldung an, dass das Format des Eingegebenen Jahres nicht korrekt ist.
    /// </summary>
    /// <param name="fieldValue">Der eigegebene Wert.</param>
    private void ShowInvalidFormatMessage(string fieldValue)
    {
      MessageManager.Show("DMS89550", fieldValue);
    }
    
    /// <summary>
    /// Zeigt die Meldung mit dem angegebenen Text an.
    /// </summary>
    /// <param name="validationMessage">Meldungs-Nr.</param>
    private void ShowInvalidYearNumberMessage(string validationMessage)
    {
      if (!string.IsNullOrEmpty(validationMessage))
      {
        MessageManager.Show(validationMessage);
      }
    }

    /// <summary>
    /// Prüft die Gruppe der Jahresteile.
    /// </summary>
    /// <param name="yearNumbers">Gruppe der Jahresteile.</param>
    /// <returns>Ergebnis der Prüfung.</returns>
    private bool CheckYearNumberParts(string[] yearNumbers)
    {
      bool valid = false;
      string validationMessageId = null;
      if (yearNumbers != null && yearNumbers.Length > 0)
      {
        int yearNumber;
        foreach (var yearNumberPart in yearNumbers)
        {
          // The length is checked before parsing: '20011' fails here with DMS89552 when it is the
          // only part and with DMS89551 when it is one of several.
          if (yearNumberPart.Length != "JJJJ".Length)
          {
            validationMessageId = yearNumbers.Length == 1 ? "DMS89552" : "DMS89551";
            break;
          }

          if (int.TryParse(yearNumberPart, out yearNumber))
          {
            // Both bounds are inclusive, so 1966 and 2065 pass; 1965 fails with DMS89553 when it
            // stands alone and with DMS89554 when it is part of a list.
            if (yearNumber >= 1966 && yearNumber <= 2065)
            {
              continue;
            }
            validationMessageId = yearNumbers.Length == 1 ? "DMS89553" : "DMS89554";
            break;
          }
          // Four characters that do not parse as an integer, for example '20a1', end with DMS89555
          // whatever the size of the list.
          validationMessageId = "DMS89555";
          break;
        }

        if (!string.IsNullOrEmpty(validationMessageId))
        {
          ShowInvalidYearNumberMessage(validationMessageId);
        }
        else
        {
          valid = true;
        }
      }
      else
      {
        // Reached only for a null or empty array, and ValidateFieldValue filters those out before
        // calling.
        valid = true;
      }
      return valid;
    }

    #endregion
  }
}
