/*
 * Stand-in for Word: the stories of a document: its main text.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class StoryRangesClass : ItemList<Range>, StoryRanges
    {

        internal StoryRangesClass(Range mainStory)
        {
            Items.Add(mainStory);
        }
    }
}
