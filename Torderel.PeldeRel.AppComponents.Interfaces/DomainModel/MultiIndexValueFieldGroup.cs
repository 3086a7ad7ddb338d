/*
 * The value fields that belong together in the multi-index dialog (such as a client's number and
 * name), under a group name; whether the group replaces one of that name, and the field the user
 * must edit next.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexValueFieldGroup
    {
        public string GroupName { get; set; }

        public IReadOnlyCollection<MultiIndexValueField> ValueFields { get; set; }

        public bool ReplaceExistingGroup { get; set; }

        public MultiIndexValueField MustEditNext { get; set; }
    }
}
