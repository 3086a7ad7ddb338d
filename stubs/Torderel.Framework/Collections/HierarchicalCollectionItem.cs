/*
 * Stand-in for the host framework's item of a tree collection (Torderel.Framework.Collections
 * .HierarchicalCollectionItem): its data, its presentation (text, image, hint), whether it is a
 * folder, the collection it belongs to and its children.
 */
using Torderel.Framework.PresentationModel;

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

        public IPresentation Presentation { get; set; }

        public bool IsFolder { get; set; }

        public override string ToString()
        {
            return Presentation?.Text ?? Data?.ToString();
        }
    }
}
