/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.WdSaveFormat): the file formats a
 * document is saved in.
 */
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatRTF = 6,
        wdFormatXMLDocument = 12,
        wdFormatXMLDocumentMacroEnabled = 13
    }
}
