/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Window): one window of a
 * document: its caption.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Window
    {
        string Caption { get; set; }
    }
}
