/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Documents): the open documents:
 * their number, opening a file and creating a document from a template.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Documents : IEnumerable
    {
        int Count { get; }

        Document Add(ref object Template, object NewTemplate = null, object DocumentType = null, object Visible = null);

        Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null,
            object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null,
            object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null,
            object OpenAndRepair = null, object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null);
    }
}
