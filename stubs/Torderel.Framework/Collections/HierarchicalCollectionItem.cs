/*
 * Stand-in for the host framework's item of a tree collection (Torderel.Framework.Collections
 * .HierarchicalCollectionItem): its data, the collection it belongs to and its children.
 */
namespace Torderel.Framework.Collections
{
    public class HierarchicalCollectionItem
    {
        public HierarchicalCollectionItem(HierarchicalCollection parentCollection)
        {
            ParentCollection = parentCollection;
        }

        public HierarchicalCollection ParentCollection { get; }

        public HierarchicalCollection Children { get; } = new HierarchicalCollection();

        public object Data { get; set; }

        public override string ToString()
        {
            return Data?.ToString();
        }
    }
}
