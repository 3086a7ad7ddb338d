/*
 * The other half of the Word document adapter: events (Word has no switch for them, so the request
 * is only traced), the reading of a field from the document's form fields or bookmarks, the
 * reading of a property from the document variables (then from the custom document properties),
 * and the writing of an index value into a document variable.
 */
using System;
using Microsoft.Office.Interop.Word;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
  public partial class WordDocumentAdapter
  {
    /// <summary>
    /// Only records the requested flag as text; Word's events stay as they are, so true and false
    /// both leave the document's event handling unchanged.
    /// </summary>
    public override void ToggleEvents(bool enableEvents)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordToggleEvents, enableEvents.ToString(), target: this))
      {
        scope.RecordInformation("NOT supported in Word!");
      }
    }

    /// <summary>
    /// A null property, or one whose OfficePropertyName is null or empty, returns before anything
    /// is recorded. Names match case-insensitively, so an existing variable is overwritten rather
    /// than added a second time. Exceptions that IsSystemException rejects are recorded and
    /// swallowed; the others propagate after the finally block has run.
    /// </summary>
    protected override void AddOrUpdateDocumentVariable(OiDocumentProperty dmsDocumentProperty)
    {
      if (string.IsNullOrEmpty(dmsDocumentProperty?.OfficePropertyName))
      {
        return;
      }

      using (DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordAddOrUpdateDocumentVariable, dmsDocumentProperty.OfficePropertyName, target: this))
      {
        // Declared outside the try so the finally block can pass on whatever was obtained; it
        // stays null if reading WordDocument.Variables throws.
        Variables variables = null;
        try
        {
          variables = WordDocument.Variables;
          var variable = FindVariable(variables, dmsDocumentProperty.OfficePropertyName);
          if (variable != null)
          {
            // A null value is stored as an empty string, both when overwriting and when adding.
            variable.Value = dmsDocumentProperty.PropertyValue ?? string.Empty;
          }
          else
          {
            variables.Add(dmsDocumentProperty.OfficePropertyName, dmsDocumentProperty.PropertyValue ?? string.Empty);
          }
        }
        catch (Exception exception) when (!exception.IsSystemException())
        {
          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordAddOrUpdateDocumentVariable, exception: exception);
        }
        finally
        {
          Nar(variables);
        }
      }
    }

    /// <summary>
    /// Document variables win over custom document properties; in each, the first case-insensitive
    /// match ends the search. propertyProcessed separates a property that was found with an empty
    /// or null value from one that is absent, where it stays false and the result is null.
    /// </summary>
    private string GetDocumentPropertyValueFromVariables(string propertyName, out bool propertyProcessed)
    {
      string result = null;
      propertyProcessed = false;
      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetDocumentPropertyValueFromVariables, propertyName, target: this))
      {
        var variable = FindVariable(WordDocument.Variables, propertyName);
        if (variable != null)
        {
          result = variable.Value;
          propertyProcessed = true;
        }
        else
        {
          // The cast lets foreach walk the collection, which the interop returns as a plain
          // object.
          foreach (Microsoft.Office.Core.DocumentProperty property in (System.Collections.IEnumerable)WordDocument.CustomDocumentProperties)
          {
            if (string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
            {
              // Convert.ToString turns a numeric value such as 42 into "42" and a null value into
              // an empty string.
              result = Convert.ToString(property.Value);
              propertyProcessed = true;
              break;
            }
          }
        }
        scope.SetScopeReturnValue(string.Format("processed = {0} | value = {1}", propertyProcessed, result));
      }
      return result;
    }

    /// <summary>
    /// Returns the Result text of the first form field whose name matches case-insensitively; with
    /// no match, fieldProcessed stays false and null is returned.
    /// </summary>
    private string GetFieldValueFromFormFields(string fieldName, out bool fieldProcessed)
    {
      string result = null;
      fieldProcessed = false;
      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetFieldValueFromFormFields, "field-name = " + fieldName, target: this))
      {
        foreach (FormField formField in WordDocument.FormFields)
        {
          if (string.Equals(formField.Name, fieldName, StringComparison.OrdinalIgnoreCase))
          {
            result = formField.Result;
            fieldProcessed = true;
            break;
          }
        }
        scope.SetScopeReturnValue(string.Format("processed = {0} | field-value RETRIEVED = {1}", fieldProcessed, result));
      }
      return result;
    }

    private string GetFieldValueFromBookmarks(string fieldName, out bool fieldProcessed)
    {
      string result = null;
      fieldProcessed = false;
      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetFieldValueFromBookmarks, "field-name = " + fieldName, target: this))
      {
        var bookmarks = WordDocument.Bookmarks;
        // Checked first so a missing name gives an unprocessed null result instead of reaching the
        // indexer.
        if (bookmarks.Exists(fieldName))
        {
          result = bookmarks[fieldName].Range.Text;
          fieldProcessed = true;
        }
        scope.SetScopeReturnValue(string.Format("processed = {0} | field-value RETRIEVED = {1}", fieldProcessed, result));
      }
      return result;
    }

    /// <summary>
    /// A linear scan returning the first case-insensitive match, so "Author" and "author" name the
    /// same variable; the writer and the reader both use it and therefore agree on names.
    /// </summary>
    private static Variable FindVariable(Variables variables, string name)
    {
      foreach (Variable variable in variables)
      {
        if (string.Equals(variable.Name, name, StringComparison.OrdinalIgnoreCase))
        {
          return variable;
        }
      }
      return null;
    }
  }
}
