/*
 * IDmsMultiIndexStateHandler of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// State of the multi-index dialog: the request data, the fields, and value fields held both in
    /// named groups and in a dictionary keyed by string.
    /// </summary>
    public interface IDmsMultiIndexStateHandler
    {
        MultiIndexRequestData RequestData { get; set; }
        IReadOnlyCollection<MultiIndexField> FieldsCollection { get; set; }
        IReadOnlyCollection<MultiIndexValueFieldGroup> ValueFieldGroups { get; }
        IReadOnlyDictionary<string, MultiIndexValueField> ValueFieldDictionary { get; }
        void AddMultiIndexValueFieldGroup(MultiIndexValueFieldGroup valueFieldGroup);
        /// <summary>
        /// The group name is passed together with the field; silent is optional and false when left
        /// out.
        /// </summary>
        bool RemoveMultiIndexValueField(string groupName, MultiIndexValueField valueField, bool silent = false);
        /// <summary>
        /// The reverse lookup of the groups: from a value field to the name of its group, which is
        /// the name RemoveMultiIndexValueField takes.
        /// </summary>
        string GetGroupNameForField(MultiIndexValueField valueField);
        void Reset();
    }
}
