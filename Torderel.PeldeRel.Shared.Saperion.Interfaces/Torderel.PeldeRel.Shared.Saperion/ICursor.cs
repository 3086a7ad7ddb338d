/*
 * A result set of an archive query: navigation over its rows, the document of the current row, its index line, export and import.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ICursor : IDisposable
    {
        void BulkImport(string csfFilename, string loaderFilename, int threads, int memory);
        int ImportEx(string loaderFilename);
        bool Export(string csfFilename);
        bool Export(string csfFilename, int mode);
        int Count { get; }
        bool First();
        bool Next();
        bool Prev();
        bool Last();
        void Show(string title);
        IDocument Document { get; }
        string GetIndexLine(char separator);
        string Dbname { get; }
        void Close();
    }
}
