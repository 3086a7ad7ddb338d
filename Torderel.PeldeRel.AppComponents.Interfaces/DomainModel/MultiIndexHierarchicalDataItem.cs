/*
 * An item of a filing-plan tree in the multi-index dialog (an area, folder or register): its id,
 * name, element type, access list and parent item. The empty item (no id) stands for "none".
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexHierarchicalDataItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ElementType { get; set; }

        public string Acl { get; set; }

        public MultiIndexHierarchicalDataItem Parent { get; set; }

        public static bool IsEmptyDataItem(MultiIndexHierarchicalDataItem dataItem)
        {
            return dataItem == null || string.IsNullOrEmpty(dataItem.Id);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
