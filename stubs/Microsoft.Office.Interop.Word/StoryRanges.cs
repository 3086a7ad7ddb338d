/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.StoryRanges): the stories of a
 * document (main text, headers, footers, text frames ...).
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface StoryRanges : IEnumerable
    {
        int Count { get; }
    }
}
