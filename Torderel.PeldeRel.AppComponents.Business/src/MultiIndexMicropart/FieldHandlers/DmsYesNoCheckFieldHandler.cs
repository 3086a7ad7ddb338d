/*
 * Sets up a yes/no choice field from its configured value list. When Field.ValueList is non-empty,
 * the editing info's ListOfValues and the value list text are passed to
 * MakeListOfValuesFromValueList, and ListSet is then raised. With a null or empty value list
 * nothing is built and ListSet is left as it was. Each field forms a value group of its own.
 */
using System.Collections.Generic;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  /// <summary>
  /// Bearbeitungsdialog für TBN-Typ 270: 'Auswahl: ja, nein (aus ValueList)'
  /// </summary>
  public sealed class DmsYesNoCheckFieldHandler : DmsBaseFieldHandler,
                                                  IMultiIndexFieldHandler
  {
    private const string TraceCategory = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";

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
      using (var recorder = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.MultiIndexDialog.FieldHandlersModule.YesNoCheckGetInitialEditingInfo,
                                                    editingInfo.Field.PhysicalName, TraceCategory, this))
      {
        // An empty value list is not treated as an error: the field simply gets no list, and
        // nothing is recorded beyond the scope itself.
        if (!string.IsNullOrEmpty(editingInfo.Field.ValueList))
        {
          MakeListOfValuesFromValueList(editingInfo.ListOfValues, editingInfo.Field.ValueList);
          // Set only after the list call returns, so ListSet marks that the list step has run.
          editingInfo.ListSet = true;
          recorder.RecordInformation("list from value-list!");
        }
      }
    }

    /// <summary>
    /// Diese Methode liefert die Feldwert-Gruppe bzw. das zum Speichern/Anzeigen zu verwendete ValueFeld.
    /// </summary>
    /// <param name="currentField">Das aktuelle Wertefeld von dem die Feldwert-Gruppe ermittelt werden soll.</param>
    /// <param name="valueFields">Die Gesamte Wertefeld Liste zur Bearbeitung</param>
    /// <returns>Die Feldwertgruppe für das Feldhandling.</returns>
    public MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields)
    {
      GuardCurrentField(currentField);
      MultiIndexValueFieldGroup result;
      using (var recorder = DmsRecorder.RecordScope(Reasons.Verbose, OpCodes.MultiIndexDialog.FieldHandlersModule.YesNoCheckGetValueFieldGroup,
                                                    currentField.PhysicalName,
                                                    TraceCategory, this))
      {
        // Holds only the passed field; valueFields is ignored.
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
  }
}
