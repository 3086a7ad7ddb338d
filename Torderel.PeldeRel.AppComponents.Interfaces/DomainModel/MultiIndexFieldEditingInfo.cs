/*
 * What the multi-index dialog offers to enter a field: the field, a list of values (a DataSet
 * table shown by its display member; ListSet when given), or a hierarchy of values (a filing-plan
 * tree grouped by the grouping infos of each level; HierarchySet when given).
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexFieldEditingInfo
    {
        public MultiIndexFieldEditingInfo()
        {
        }

        public MultiIndexFieldEditingInfo(MultiIndexField field)
        {
            Field = field;
        }

        public MultiIndexField Field { get; set; }

        public DataSet ListOfValues { get; set; } = new DataSet();

        public string DisplayMember { get; set; }

        public bool ListSet { get; set; }

        public IBindingList HierarchyOfValues { get; set; }

        public IDictionary<int, string[]> GroupingInfos { get; set; } = new Dictionary<int, string[]>();

        public bool HierarchySet { get; set; }
    }
}
