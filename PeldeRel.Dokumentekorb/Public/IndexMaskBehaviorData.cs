/*
 * The behaviour of the tray's index mask that the user chooses in the tray: whether the index data
 * of a document is carried over to the next one selected.
 */
namespace PeldeRel.Dokumentekorb.Public
{
    public class IndexMaskBehaviorData
    {
        public bool TransferIndexData { get; set; }
    }
}
