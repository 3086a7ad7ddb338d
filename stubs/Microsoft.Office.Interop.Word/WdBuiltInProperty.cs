/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.WdBuiltInProperty): the built-in
 * document properties, numbered by their position.
 */
namespace Microsoft.Office.Interop.Word
{
    public enum WdBuiltInProperty
    {
        wdPropertyTitle = 1,
        wdPropertySubject = 2,
        wdPropertyAuthor = 3,
        wdPropertyKeywords = 4,
        wdPropertyComments = 5,
        wdPropertyTemplate = 6,
        wdPropertyLastAuthor = 7,
        wdPropertyRevision = 8,
        wdPropertyAppName = 9,
        wdPropertyTimeLastPrinted = 10,
        wdPropertyTimeCreated = 11,
        wdPropertyTimeLastSaved = 12,
        wdPropertyCategory = 18,
        wdPropertyCompany = 21
    }
}
