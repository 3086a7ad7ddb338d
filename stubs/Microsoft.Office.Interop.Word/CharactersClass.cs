/*
 * Stand-in for Word: the characters of a selection: none, as the selection is an insertion point.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class CharactersClass : ItemList<Range>, Characters
    {

        private readonly Range point;

        internal CharactersClass(Range point)
        {
            this.point = point;
        }

        public Range Last => point;
    }
}
