/*
 * An archive document: its index values (properties), its pages and files, storing, loading, deleting, locking, revisions, indexing through a mask, viewing and printing.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    /// <summary>
    /// Index values are read and written by field name, with an int overload of GetProperty and a
    /// bool overload of SetProperty, and many actions report success as a bool next to LastError
    /// and LastErrorMsg. Files and sub-documents are addressed by an element number:
    /// DmsNativeDocumentComposer sets Dbname on a new document, adds a file with InsertFile(name),
    /// and calls SubDocument for each element from 0 up to NumElems minus 1, so with NumElems 3 it
    /// asks for 0, 1 and 2. Clone, CreateLink, ResolveLink, Root and SubDocument hand back further
    /// IDocument objects, and the interface is IDisposable.
    /// </summary>
    public interface IDocument : IDisposable
    {
        int ArchivedSize { get; }
        string DirectUid { set; }
        int LastError { get; }
        string LastErrorMsg { get; }
        string GetProperty(string fieldName);
        string GetProperty(string fieldName, int index);
        void SetProperty(string fieldName, string content);
        void SetProperty(string fieldName, string content, bool index);
        void AddProperty(string fieldName, bool persistent);
        void RemoveProperty(string fieldName);
        int GetFieldLen(string fieldName);
        bool SaveChanges();
        bool SaveChanges(bool saveIndex);
        bool Store();
        bool Delete();
        void Load();
        void Load(string uid);
        void LoadLink();
        void LoadLink(string uid);
        void SaveAs(int elem, string destinationFilename);
        void SaveAs(int elem, string destinationFilename, int compression, bool notes);
        IDocument ResolveLink();
        bool Lock();
        void New();
        string TryLock();
        bool CheckOut(int elem);
        bool CheckIn(int elem);
        void Unlock();
        string HexUid { get; set; }
        string FileName { get; }
        string Uid { get; set; }
        string RevisionUid { get; }
        string IndexForm { get; }
        string CheckedBy();
        string CheckRootUid();
        string CheckRootUid(int elem);
        string FileFullName { get; }
        string FilePath { get; }
        string FileDate { get; }
        string FileTime { get; }
        string FormatName { get; set; }
        string Name { get; set; }
        IDocument Root { get; }
        string NumPages { get; }
        int NumElems { get; }
        int PageId { get; set; }
        string Dbname { get; set; }
        int DocType { get; }
        IDocument SubDocument(int elem);
        IBitmap Bitmap();
        ISaperionCollection Frames { get; }
        void DeletePages(int from, int to);
        void View(int elem, bool useExistingViewer, bool displayPage);
        void InsertFile(string fileName);
        void InsertFile(string fileName, int before);
        void InsertImage(string fileName);
        void InsertImage(string fileName, int before);
        bool InsertImageRef(string fileName);
        bool InsertImageRef(string fileName, int before);
        bool Index(string mask);
        bool TryIndex(string mask, bool userEdit);
        void EditRevisions();
        bool EditIndex(string maskName);
        void AddProperty(string name, bool persistent, object initialvalue);
        void Discard(int elem);
        void PrintImage(int elem, string options);
        void EditImage();
        void EditImage(int elem, bool useExistingViewer, bool displayPage, bool viewMdi);
        void EditImage(bool useExistingViewer, bool displayPage);
        void Copy(int basket, string user, bool autoMode);
        void Copy(int basket, string user);
        bool CheckAccess(string rights);
        string Acl { get; set; }
        IDocument Clone();
        IDocument CreateLink();
    }
}
