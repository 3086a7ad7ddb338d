/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Document): one document: its
 * names and state, saving, closing and protection, its hyperlinks, fields, form fields, bookmarks,
 * variables, story ranges and windows, and its built-in and custom document properties.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Document
    {
        string FullName { get; }

        string Name { get; }

        string Path { get; }

        bool Saved { get; set; }

        bool ReadOnly { get; }

        bool HasVBProject { get; }

        WdProtectionType ProtectionType { get; }

        Application Application { get; }

        Hyperlinks Hyperlinks { get; }

        StoryRanges StoryRanges { get; }

        Fields Fields { get; }

        FormFields FormFields { get; }

        Bookmarks Bookmarks { get; }

        Variables Variables { get; }

        Windows Windows { get; }

        dynamic BuiltInDocumentProperties { get; }

        dynamic CustomDocumentProperties { get; }

        void Save();

        void SaveAs(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null,
            object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null,
            object SaveNativePictureFormat = null, object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null,
            object InsertLineBreaks = null, object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null);

        void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null);

        void Protect(WdProtectionType Type, object NoReset = null, object Password = null);

        void Unprotect(object Password = null);

        void UndoClear();
    }
}
