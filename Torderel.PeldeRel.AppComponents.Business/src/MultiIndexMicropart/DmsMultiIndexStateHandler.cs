/*
 * Holds the indexing state for one dialog: a list of field definitions and a set of value-field
 * groups keyed by group name, where a null or empty group name is stored under "<keine Angabe>".
 * AddMultiIndexValueFieldGroup first validates the incoming group. It can then drop a stored group
 * of the same name, and finally either merges the incoming fields into the stored group or stores
 * the group as new. RemoveMultiIndexValueField deletes a single field from the unnamed group, but
 * deletes a whole named group, asking the user first unless silent is set. ValueFieldDictionary
 * flattens all groups into a lookup by physical name, and Reset empties both stores so their lazy
 * getters start fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using OpCodes = Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// service-implementation of the multi-index-state-handler
  /// Update on 16.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups --> dadurch ist gruppenweises Loeschen der Felder moeglich
  /// </summary>
  [Service(typeof(IDmsMultiIndexStateHandler))]
  public sealed class DmsMultiIndexStateHandler : DmsBaseMicropartService, IDmsMultiIndexStateHandler
  {
    #region fields

    // 10.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups --> dictionary umgestellt auf "Group-Name" als Key
    private IDictionary<string, MultiIndexValueFieldGroup> _valueFieldGroupDictionary;

    // 10.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups --> Sicherung der Field-List zwecks komfortabler Nutzung...
    private IReadOnlyCollection<MultiIndexField> _fieldsCollection;

    #endregion fields

    #region properties

    /// <summary>
    /// RequestData for using the specific service...
    /// </summary>
    public MultiIndexRequestData RequestData { get; set; }

    /// <summary>
    /// Fields-Property
    /// </summary>
    public IReadOnlyCollection<MultiIndexField> FieldsCollection
    {
      // Creates and keeps an empty list on first read, so callers never get null; after the setter
      // has run, that assigned instance is returned instead.
      get
      {
        if (_fieldsCollection == null)
        {
          _fieldsCollection = new List<MultiIndexField>();
        }

        return _fieldsCollection;
      }

      set
      {
        // Stores the reference as given, so a later Reset clears this caller-supplied list in
        // place whenever it implements IList<MultiIndexField>.
        _fieldsCollection = value;
      }
    }

    /// <summary>
    /// ValueFieldGroups-Property
    /// </summary>
    public IReadOnlyCollection<MultiIndexValueFieldGroup> ValueFieldGroups
    {
      // One entry per stored group; the Dictionary values collection is cast to the read-only
      // interface rather than copied.
      get { return ValueFieldGroupsDictionary.Values as IReadOnlyCollection<MultiIndexValueFieldGroup>; }
    }

    /// <summary>
    /// gets the content from "ValueFieldGroups"-property within a dictionary...
    /// </summary>
    /// <remarks>
    /// nice to have...
    /// with the dictionary, we are fast in dispatching the field while changing the value of a dependent field!
    /// </remarks>
    /// <returns>
    /// IReadOnlyDictionary&lt;string, MultiIndexValueField&gt;
    /// </returns>
    public IReadOnlyDictionary<string, MultiIndexValueField> ValueFieldDictionary
    {
      get
      {
        // A new dictionary is built on every read, so the result is a snapshot: groups or fields
        // added later are missing from it, while the field objects inside it are the same
        // instances the groups hold.
        return MapValueFieldGroupsToDictionary();
      }
    }

    /// <summary>
    /// 10.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups-Dictionary with key as GroupName...
    /// </summary>
    private IDictionary<string, MultiIndexValueFieldGroup> ValueFieldGroupsDictionary
    {
      get
      {
        // Reset sets the field back to null, so the next access after a Reset starts with an empty
        // dictionary.
        if (_valueFieldGroupDictionary == null)
        {
          _valueFieldGroupDictionary = new Dictionary<string, MultiIndexValueFieldGroup>();
        }

        return _valueFieldGroupDictionary;
      }
    }

    #endregion properties

    #region methods

    /// <summary>
    /// adds multi-index-field-group to global collection within my service.
    /// </summary>
    /// <param name="valueFieldGroup"></param>
    public void AddMultiIndexValueFieldGroup(MultiIndexValueFieldGroup valueFieldGroup)
    {
      // Throws for a null group or a group without fields, so an empty group never reaches the
      // dictionary.
      GuardMultiValueFieldGroup(valueFieldGroup);

      string groupName = GetGroupName(valueFieldGroup); // default "No-Group"
      // Must run before the ContainsKey check: when it removes the stored group, the incoming
      // group is added whole instead of being merged field by field.
      ReplaceExistingGroup(valueFieldGroup); // good to have ;-)

      // Example: stored group "Adresse" holds A and B, and the incoming "Adresse" holds B with a
      // new value and C, without replacement: B gets the new values, C is appended, and A stays.
      if (ValueFieldGroupsDictionary.ContainsKey(groupName) == true)
      {
        // update value(s) in existing group!
        UpdateValueFieldsInGroup(ValueFieldGroupsDictionary[groupName], valueFieldGroup);
      }
      else
      {
        // 10.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups...
        ValueFieldGroupsDictionary.Add(groupName, valueFieldGroup);
      }
    }

    /// <summary>
    /// removes field (&amp; or field-group) from actual field-list...
    /// </summary>
    /// <param name="groupName"></param>
    /// <param name="valueField"></param>
    /// <param name="silent"></param>
    public bool RemoveMultiIndexValueField(string groupName, MultiIndexValueField valueField, bool silent = false)
    {
      // Becomes true only when a field or a group is actually removed; an unknown group, an
      // unmatched field in the unnamed group, or a No answer leave it false.
      bool returnValue = false;
      if (valueField == null)
      {
        // Thrown before the recorder scope and the try block, so it reaches the caller unwrapped
        // and unrecorded.
        throw new ArgumentNullException("valueField", "NO value-field is given!");
      }

      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.MethodParameterTracing, OpCodes.MultiIndexDialog.MultiIndexDialogModule.BusinessRemoveMultiIndexValueField, "group: {0} | field: {1}", "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this, groupName, valueField.PhysicalName))
      {
        try
        {
          // An empty group name is resolved from the field. GetGroupNameForField throws when no
          // group, or more than one, holds that physical name, and that exception goes through the
          // catch below.
          groupName = GuardGroupName(groupName, valueField);
          recorderScope.RecordInformation("guard group: {0}", groupName);

          if (ValueFieldGroupsDictionary.ContainsKey(groupName) == true)
          {
            // The group's fields must be a modifiable ICollection because removal happens in place
            // on that list.
            ICollection<MultiIndexValueField> fieldGroupCollection = ValueFieldGroupsDictionary[groupName].ValueFields as ICollection<MultiIndexValueField>;
            if (fieldGroupCollection == null)
            {
              throw new ArgumentException("field-collection NOT modifiable!");
            }

            // The unnamed group collects loose fields, so only the matching field is taken out;
            // its dictionary entry stays even when it ends up empty.
            if (string.Equals(groupName, "<keine Angabe>", StringComparison.Ordinal) == true)
            {
              // Matched by ordinal, case-sensitive physical name; SingleOrDefault throws if the
              // group holds that name twice.
              MultiIndexValueField removeableField = (from vf in fieldGroupCollection
                                                      where string.Equals(vf.PhysicalName, valueField.PhysicalName, StringComparison.Ordinal) == true
                                                      select vf).SingleOrDefault();
              if (removeableField != null)
              {
                fieldGroupCollection.Remove(removeableField);
                returnValue = true;
                recorderScope.RecordInformation("field '{0}' removed!", removeableField.PhysicalName);
              }
            }
            else
            {
              bool eraseGroup = true;

              // confirm erasing group!
              if (silent == false)
              {
                // Any answer other than No erases the group; with silent set, no question is asked
                // and the group is always erased.
                MessageResult result = MessageManager.Show<MessageResult>("DMS89004", groupName, valueField.DisplayName); // ' Sollen auch die Felder der Gruppe '{0}' entfernt werden (aktuell angewähltes Feld: '{1}')?
                if (result == MessageResult.No)
                {
                  eraseGroup = false;
                }
              }

              if (eraseGroup == true)
              {
                // Clearing the list before removing the entry also empties the group object for
                // any code still holding a reference to it.
                fieldGroupCollection.Clear();
                ValueFieldGroupsDictionary.Remove(groupName);
                returnValue = true;
                recorderScope.RecordInformation("group '{0}' removed!", groupName);
              }
            }
          }
        }
        catch (Exception exc)
        {
          // System-level exceptions pass through unchanged and unrecorded. Everything else is
          // recorded once, then rethrown if it is already a business exception, or wrapped in one
          // otherwise.
          if (DmsExceptionHelper.IsSystemException(exc) == true)
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Unknown, OpCodes.MultiIndexDialog.MultiIndexDialogModule.BusinessRemoveMultiIndexValueField, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", exc);
          if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(exc) == true)
          {
            throw;
          }

          throw new DmsAppComponentsBusinessException("ERROR in RemoveMultiIndexValueField", exc);
        }

        // Reached only when no exception escaped, so a result is attached to the scope only on
        // success.
        recorderScope.SetScopeReturnValue(returnValue);
      }

      return returnValue;
    }

    /// <summary>
    /// gets the Groupname for a field...
    /// </summary>
    /// <param name="valueField"></param>
    /// <returns></returns>
    public string GetGroupNameForField(MultiIndexValueField valueField)
    {
      string returnValue = null;

      // A null field yields null. Otherwise every group is searched for the field's physical name,
      // and Single throws when the name is in no group or in several.
      if (valueField != null)
      {
        // 10.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups...
        returnValue = (from fieldGroup in ValueFieldGroups
                       from field in fieldGroup.ValueFields
                       select new
                       {
                         fieldGroup = fieldGroup,
                         field = field
                       } into collection
                       where string.Equals(collection.field.PhysicalName, valueField.PhysicalName, StringComparison.Ordinal) == true
                       select collection.fieldGroup.GroupName).Single();

        // hmm, je nach group-name kann das ein null-value sein...
        if (string.IsNullOrEmpty(returnValue) == true)
        {
          // Gives the same key that GetGroupName uses for unnamed groups; e.g. a field in a group
          // with a null GroupName yields "<keine Angabe>", which RemoveMultiIndexValueField then
          // treats as the unnamed group.
          returnValue = "<keine Angabe>";
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Reset properties
    /// </summary>
    public void Reset()
    {
      // The field list is emptied in place before the reference is dropped, but only when it is
      // modifiable; a read-only collection is just dropped.
      if (_fieldsCollection != null)
      {
        // check if field-list can been modified...
        IList<MultiIndexField> fieldCollection = _fieldsCollection as IList<MultiIndexField>;
        if (fieldCollection != null)
        {
          fieldCollection.Clear();
        }

        _fieldsCollection = null;
      }

      if (_valueFieldGroupDictionary != null)
      {
        // Clearing the dictionary object also empties any values view handed out earlier through
        // ValueFieldGroups.
        _valueFieldGroupDictionary.Clear();
        _valueFieldGroupDictionary = null;
      }
    }

    /// <summary>
    /// guards on value-field-group...
    /// </summary>
    /// <param name="valueFieldGroup"></param>
    private void GuardMultiValueFieldGroup(MultiIndexValueFieldGroup valueFieldGroup)
    {
      // 'silent' guard for not duplicating the same test everywhere...
      if (valueFieldGroup == null)
      {
        // A null group, null fields or zero fields all fail here, before the group name is read or
        // the dictionary is changed.
        throw new ArgumentNullException("valueFieldGroup", "NO valueFieldGroup given!");
      }

      if (valueFieldGroup.ValueFields == null)
      {
        throw new ArgumentException("NO ValueFields in group! (<null>)");
      }

      if (valueFieldGroup.ValueFields.Count == 0)
      {
        throw new ArgumentException("NO ValueFields in group! ('empty')");
      }
    }

    /// <summary>
    /// small helping method to get the group-name...
    /// </summary>
    /// <returns></returns>
    private string GetGroupName(MultiIndexValueFieldGroup valueFieldGroup)
    {
      // Example: a GroupName of null or "" gives "<keine Angabe>", and "Adresse" stays "Adresse".
      return string.IsNullOrEmpty(valueFieldGroup.GroupName) == true ? "<keine Angabe>" : valueFieldGroup.GroupName;
    }

    /// <summary>
    /// small helping method to remove the whole group if replacement is active...
    /// </summary>
    /// <param name="valueFieldGroup"></param>
    private void ReplaceExistingGroup(MultiIndexValueFieldGroup valueFieldGroup)
    {
      // Checks the defaulted name, then works on the raw GroupName. It never touches the "<keine
      // Angabe>" group, so loose fields are always merged.
      if (valueFieldGroup == null)
      {
        throw new ArgumentNullException("valueFieldGroup", "NO valueFieldGroup given!");
      }

      // 09.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups...
      if (string.Equals(GetGroupName(valueFieldGroup), "<keine Angabe>", StringComparison.Ordinal) == false) // 10.02.2012: DMS T003134 MultiIndex Felderhandling unterstuetzt ValueFieldGroups
      {
        // Without this flag, a group with an existing name is merged into the stored one by
        // UpdateValueFieldsInGroup.
        if (valueFieldGroup.ReplaceExistingGroup == true)
        {
          if (ValueFieldGroupsDictionary.ContainsKey(valueFieldGroup.GroupName) == true)
          {
            ValueFieldGroupsDictionary.Remove(valueFieldGroup.GroupName);
          }
        }
      }
    }

    /// <summary>
    /// update complete valueFieldGroup...
    /// </summary>
    /// <param name="originalFieldGroup"></param>
    /// <param name="currentFieldGroup"></param>
    private void UpdateValueFieldsInGroup(MultiIndexValueFieldGroup originalFieldGroup, MultiIndexValueFieldGroup currentFieldGroup)
    {
      if (originalFieldGroup == null)
      {
        throw new ArgumentNullException("originalFieldGroup", "NO original-field-group given!");
      }

      if (currentFieldGroup == null)
      {
        throw new ArgumentNullException("currentFieldGroup", "NO current-field-group given!");
      }

      // The stored group's fields must be a modifiable ICollection because new fields are appended
      // to it in place.
      ICollection<MultiIndexValueField> originalFieldCollection = originalFieldGroup.ValueFields as ICollection<MultiIndexValueField>;
      if (originalFieldCollection == null)
      {
        throw new ArgumentException("value-fields-collection NOT modifiable!");
      }

      foreach (MultiIndexValueField currentField in currentFieldGroup.ValueFields)
      {
        // Fields are matched by physical name with ordinal, case-sensitive comparison;
        // SingleOrDefault throws if the stored group already holds the name twice.
        MultiIndexValueField existingField = (from vf in originalFieldCollection
                                              where string.Equals(vf.PhysicalName, currentField.PhysicalName, StringComparison.Ordinal) == true
                                              select vf).SingleOrDefault();
        if (existingField != null)
        {
          // Only these five properties are copied; the stored field object keeps its identity and
          // all other properties, so existing references to it remain valid.
          existingField.Value = currentField.Value;
          existingField.ValueObject = currentField.ValueObject;
          existingField.DataObject = currentField.DataObject;
          existingField.HierarchicalDataObject = currentField.HierarchicalDataObject;
          existingField.Hint = currentField.Hint;
        }
        else
        {
          // Unmatched fields are appended as the very instances the caller passed in, not as
          // copies.
          originalFieldCollection.Add(currentField);
        }
      }
    }

    /// <summary>
    /// maps value-field-groups to a dictionary...
    /// </summary>
    /// <remarks>
    /// because of now having groups of fields, i map groups to a dictionary to become best performance.
    /// so, when editing fields, the corresponding dependent field can been found by the logic behind...
    /// </remarks>
    /// <returns>
    /// IReadOnlyDictionary&lt;string, MultiIndexValueField&gt;
    /// </returns>
    private IReadOnlyDictionary<string, MultiIndexValueField> MapValueFieldGroupsToDictionary()
    {
      IDictionary<string, MultiIndexValueField> dictionaryReturnValue = new Dictionary<string, MultiIndexValueField>();

      // With no groups, an empty dictionary is returned rather than null.
      if (ValueFieldGroups != null && ValueFieldGroups.Count > 0)
      {
        foreach (MultiIndexValueFieldGroup valueFieldGroup in ValueFieldGroups)
        {
          if (valueFieldGroup.ValueFields != null && valueFieldGroup.ValueFields.Count > 0)
          {
            foreach (MultiIndexValueField valueField in valueFieldGroup.ValueFields)
            {
              // Dictionary.Add throws ArgumentException when one physical name appears in more
              // than one group, so physical names must be unique across all groups.
              dictionaryReturnValue.Add(valueField.PhysicalName, valueField);
            }
          }
        }
      }

      // Dictionary implements IReadOnlyDictionary in .NET 4.5, so the cast returns the same
      // object.
      return dictionaryReturnValue as IReadOnlyDictionary<string, MultiIndexValueField>;
    }

    /// <summary>
    /// helping method to get the group-name for the field...
    /// </summary>
    /// <param name="groupName"></param>
    /// <param name="valueField"></param>
    /// <returns></returns>
    // ReSharper disable UnusedParameter.Local
    private string GuardGroupName(string groupName, MultiIndexValueField valueField)
    {
      // The field is checked before any group lookup because that lookup matches on PhysicalName.
      if (valueField == null)
      {
        throw new ArgumentNullException("valueField", "NO valueField given!");
      }

      if (string.IsNullOrEmpty(valueField.PhysicalName) == true)
      {
        throw new ArgumentException("NO physical-name specified!");
      }

      string returnValue = groupName;
      // A non-empty group name is used as given, even if the field is in a different group.
      if (string.IsNullOrEmpty(groupName) == true)
      {
        returnValue = GetGroupNameForField(valueField);
      }

      return returnValue;
    }
    // ReSharper restore UnusedParameter.Local

    #endregion methods
  }
}
