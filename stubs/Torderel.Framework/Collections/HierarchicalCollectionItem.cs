/*
 * Stand-in for the host framework's item of a tree collection (Torderel.Framework.Collections
 * .HierarchicalCollectionItem): its data, its presentation (text, image, hint), whether it is a
 * folder, expanded or selected, the collection it belongs to and its children. Executing it tells
 * its collections (NodeExecute); a clone has the same data and presentation and no collection.
 */
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.Collections
{
    public class HierarchicalCollectionItem
    {
        public HierarchicalCollectionItem(HierarchicalCollection parentCollection)
        {
            ParentCollection = parentCollection;
            Children = new HierarchicalCollection(this);
        }

        public HierarchicalCollection ParentCollection { get; internal set; }

        public HierarchicalCollection Children { get; }

        public object Data { get; set; }

        public IPresentation Presentation { get; set; }

        public bool IsFolder { get; set; }

        public bool Expanded { get; set; }

        public bool Selected { get; set; }

        public void Execute()
        {
            ParentCollection?.OnNodeExecute(this);
        }

        public object Clone()
        {
            var clone = new HierarchicalCollectionItem(null) { Data = Data, Presentation = Presentation, IsFolder = IsFolder, Expanded = Expanded };
            foreach (HierarchicalCollectionItem child in Children)
                clone.Children.Add((HierarchicalCollectionItem)child.Clone());
            return clone;
        }

        public override string ToString()
        {
            return Presentation?.Text ?? Data?.ToString();
        }
    }
}
