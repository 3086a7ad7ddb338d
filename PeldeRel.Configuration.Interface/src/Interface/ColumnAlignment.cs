/*
 * Names the three horizontal alignments a grid column can take.
 */
namespace PeldeRel.Configuration.Interface
{
    public enum ColumnAlignment
    {
        Left,
        Right,
        Center
    }
}
