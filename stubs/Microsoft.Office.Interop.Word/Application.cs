/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.Application): the Word
 * application: its name, version, caption and default save format, its open documents, the active
 * document and selection, quitting, and the events of opening, closing and saving a document.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface Application : ApplicationEvents4_Event
    {
        string Name { get; }

        string Version { get; }

        string Caption { get; set; }

        string DefaultSaveFormat { get; }

        Documents Documents { get; }

        Document ActiveDocument { get; }

        Selection Selection { get; }

        void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null);
    }
}
