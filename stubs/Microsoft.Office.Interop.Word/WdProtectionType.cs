/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.WdProtectionType): how a document
 * is protected.
 */
namespace Microsoft.Office.Interop.Word
{
    public enum WdProtectionType
    {
        wdNoProtection = -1,
        wdAllowOnlyRevisions = 0,
        wdAllowOnlyComments = 1,
        wdAllowOnlyFormFields = 2,
        wdAllowOnlyReading = 3
    }
}
