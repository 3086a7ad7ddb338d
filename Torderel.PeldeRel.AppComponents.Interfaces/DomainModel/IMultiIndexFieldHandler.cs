/*
 * A field handler of the multi-index dialog: it fills the editing info of a field (value list or
 * hierarchy) and gives the group of value fields a chosen value sets, reading the values entered
 * so far.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public interface IMultiIndexFieldHandler
    {
        void GetInitialEditingInfo(MultiIndexFieldEditingInfo editingInfo, IReadOnlyDictionary<string, MultiIndexValueField> valueFields);

        MultiIndexValueFieldGroup GetValueFieldGroup(MultiIndexValueField currentField, IReadOnlyDictionary<string, MultiIndexValueField> valueFields);
    }
}
