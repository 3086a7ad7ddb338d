/*
 * Wraps one late-bound document object and forwards every property read, property write and method
 * call to it by name, through the base class indexer, Invoke, InvokeIndexField or
 * InvokeWithProperty. Almost every member first opens a DmsRecorder scope tagged with the Dms
 * reason, an opcode and a detail text built from its arguments. It then makes the forwarded call
 * inside that scope and, when there is a result, stores it on the scope before returning. Objects
 * that come back from a call are wrapped again by CreateObject, Bitmap.CreateObject or a
 * collection with Frame.CreateObject, so callers only ever see interface types. The class holds no
 * fields of its own, so all document state lives in the wrapped object.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    /// <summary>
    /// Derives from LateBoundComObject and implements IDocument with thin forwarding members;
    /// nothing is cached, so each property read asks the wrapped object again and records a new
    /// scope.
    /// </summary>
    public class Document : LateBoundComObject, IDocument
    {
        /// <summary>
        /// Passes only a class name to the base, while the constructor below hands over an object
        /// that already exists; CreateObject uses that second form for every document object a call
        /// returns.
        /// </summary>
        public Document() : base("Saperion.Document") { }
        public Document(object o) : base(o) { }

        public int ArchivedSize
        {
            get
            {
                // The using block disposes the scope on every exit, so if the read or the unboxing
                // throws, the scope still closes, but without a return value, because
                // SetScopeReturnValue is never reached.
                using(var scope =  DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.ArchivedSize))
                {
                    // The (int) unboxing throws if the object hands back null or a boxed value of
                    // another type, so this getter never yields a default value.
                    var result = (int)this["ArchivedSize"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
               
        }

        public string DirectUid
        {
            // The scope detail shows the value being written, for example "set=ABC"; the property
            // name sent to the object is spelled "DirectUID".
            set { using(DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.DirectUid, "set={0}",value)) { this["DirectUID"] = value; } }
        }

        public int LastError
        {
            // LastError and LastErrorMsg open no recorder scope, so reading them right after a
            // failed call adds no scope entry between that call and its error details.
            get { return (int)this["LastError"]; }
        }

        public string LastErrorMsg
        {
            get { return (string)this["LastErrorMsg"]; }
        }

        public string GetProperty(string fieldName)
        {
            // The field name alone is the scope detail, so the log shows which field was read and
            // the recorded return value shows its content.
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.GetProperty, fieldName))
            {
                // A (string) cast lets a null result through as null but throws if the object
                // returns a value of another type.
                var result = (string)Invoke("GetProperty", fieldName);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public string GetProperty(string fieldName, int index)
        {
            // The index is forwarded as a second argument and logged after the field name, for
            // example GetProperty("Title", 2) gives the detail "Title,2".
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.GetProperty, "{0},{1}", fieldName, index))
            {
                var result = (string)Invoke("GetProperty", fieldName, index);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public void SetProperty(string fieldName, string content)
        {
            // Both the field name and the full content go into the detail text, for example
            // "Title=Invoice", so whatever is written here appears in the record.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SetProperty, "{0}={1}", fieldName, content))
            {
                Invoke("SetProperty", fieldName, content);
            }
        }

        public void SetProperty(string fieldName, string content, bool index)
        {
            // The log puts the flag in brackets before the content, for example
            // "Title[True]=Invoice", while the call passes the arguments in the order field,
            // content, flag.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SetProperty, "{0}[{1}]={2}", fieldName, index, content))
            {
                Invoke("SetProperty", fieldName, content, index);
            }
        }

        public void AddProperty(string fieldName, bool persistent)
        {
            // The field name is quoted in the log, for example "'Note',False", so empty names and
            // names with spaces can be told apart.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.AddProperty, "'{0}',{1}", fieldName, persistent))
            {
                Invoke("AddProperty", fieldName, persistent);
            }
        }

        public void RemoveProperty(string fieldName)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.RemoveProperty, "{0}", fieldName))
            {
                Invoke("RemoveProperty", fieldName); 
            }
        }

        public int GetFieldLen(string fieldName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.GetFieldLen, fieldName))
            {
                // Unboxed to int, so a null or non-int result throws rather than returning zero.
                var result = (int)Invoke("GetFieldLen", fieldName);
                scope.SetScopeReturnValue(result);
                return result; 
            }
        }

        public bool SaveChanges()
        {
            // A false result is returned and recorded, not turned into an exception, so callers
            // have to check the returned value themselves.
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SaveChanges))
            {
                var result = (bool)Invoke("SaveChanges", null);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool SaveChanges(bool saveIndex)
        {
            // Same call as the overload above, with the flag forwarded; the detail reads
            // "saveIndex=True" or "saveIndex=False".
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SaveChanges, "saveIndex={0}", saveIndex))
            {
                var result = (bool)Invoke("SaveChanges", saveIndex);
                scope.SetScopeReturnValue(result);
                return result; 
            }
        }

        public bool Store()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Store))
            {
                // Like SaveChanges, a false result is only returned and recorded; nothing here
                // throws on it.
                var result = (bool)Invoke("Store", null);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool Delete()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Delete))
            {
                // Deletes the archived document for good; a false result is returned and recorded,
                // not thrown, as for Lock.
                var result = (bool)Invoke("Delete");
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public void Load()
        {
            // Forwards Load with no identifier, so it acts on whatever the wrapped object already
            // refers to.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Load))
            {
                Invoke("Load", null); 
            }
        }

        public void Load(string uid)
        {
            // The identifier is logged as "uid=..." and forwarded unchanged; an empty or null
            // identifier is not checked here.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Load, "uid={0}", uid))
            {
                Invoke("Load", uid);
                
            }
        }

        public void LoadLink()
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.LoadLink))
            {
                Invoke("LoadLink", null); 
            }
        }

        public void LoadLink(string uid)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.LoadLink, "uid={0}", uid))
            {
                Invoke("LoadLink", uid);
                
            }
        }

        public void SaveAs(int elem, string destinationFilename)
        {
            // The detail shows the element index in brackets and the target in quotes, for example
            // SaveAs(0, "out.tif") gives "[0] --> 'out.tif'".
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SaveAs, "[{0}] --> '{1}'", elem, destinationFilename))
            {
                Invoke("SaveAs", elem, destinationFilename);
            }
        }

        public void SaveAs(int elem, string destinationFilename, int compression, bool notes)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SaveAs, "[{0}] --> '{1}', {2}, {3}", elem, destinationFilename, compression, notes))
            {
                // Compression and notes are forwarded as given; this wrapper checks no range for
                // either.
                Invoke("SaveAs", elem, destinationFilename, compression, notes);
            }
            
        }

        public IDocument ResolveLink()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.ResolveLink))
            {
                // CreateObject returns null when the call returns null, which is then recorded as
                // "fail"; any other object is wrapped in a new Document and recorded as "success",
                // without the object itself.
                var result = CreateObject(Invoke("ResolveLink"));
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result; 
            }
            
        }

        public bool Lock()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Lock))
            {
                // The lock result comes back as a bool; a false value is returned and recorded,
                // not thrown.
                var result = (bool)Invoke("Lock");
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public void New()
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Lock, "New"))
            {
                // Forwards New with no arguments and records no return value.
                Invoke("New");
            }
        }

        public string TryLock()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.TryLock, (string)null))
            {
                // Uses as string instead of a cast, so a null or non-string result becomes null
                // rather than throwing, unlike the (string) casts elsewhere in this class.
                var result = Invoke("TryLock") as string;
                scope.SetScopeReturnValue(result);
                return result; 
            }
        }

        public bool CheckOut(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.CheckOut, "{0}", elem))
            {
                // The element index is forwarded and logged on its own, for example "3"; the bool
                // result is unboxed, so a non-bool result throws.
                var result = (bool)Invoke("CheckOut", elem);
                scope.SetScopeReturnValue(result);
                return result; 
            }
            
        }

        public bool CheckIn(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.CheckIn, "{0}", elem))
            {
                // Same pattern as CheckOut: the element index is the only detail, and a false
                // result is returned rather than thrown.
                var result = (bool)Invoke("CheckIn", elem);
                scope.SetScopeReturnValue(result);
                return result; 
            }
        }

        public void Unlock()
        {
            // Without braces, the using statement still covers the single Invoke that follows, so
            // the scope closes after Unlock returns or throws.
            using(DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Unlock))
                Invoke("Unlock");
        }

        public string HexUid
        {
            get
            {
                // The getter and setter share one opcode, and the detail text "get" or "set=..."
                // is what tells reads from writes in the record.
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.HexUid, "get"))
                {
                    var result = (string)this["HexUID"];
                    scope.SetScopeReturnValue(result); 
                    return result; 
                }
            }
            set
            {
                // The value is logged when the scope opens, before the write, so a write that
                // throws still leaves the attempted value in the record.
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.HexUid, "set={0}", value))
                    this["HexUID"] = value;
            }
        }

        public string FileName
        {
            get
            {
                // Unlike most getters here, this one passes no "get" detail, since the property
                // has no setter.
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FileName))
                {
                    var result = (string)this["FileName"];
                    scope.SetScopeReturnValue(result);
                    return result; 
                }
            }
        }

        public string Uid
        {
            get
            {
                // Reads "UID", and the setter writes the same name, so HexUid and Uid reach two
                // separate properties of the wrapped object.
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Uid, "get"))
                {
                    var result = (string)this["UID"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Uid, "set={0}", value))
                    this["UID"] = value;
            }
        }

        public string RevisionUid
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.RevisionUid, "get"))
                {
                    // Read-only here; the object's value comes back as a string, or as null if it
                    // returns none.
                    var result = (string)this["RevisionUID"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public string IndexForm
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.IndexForm, "get"))
                {
                    // Returns the index form name as a string without checking it.
                    var result = (string)this["IndexForm"];
                    scope.SetScopeReturnValue(result);
                    return result; 
                }
            }
        }

        public string CheckedBy()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.CheckedBy))
            {
                // Goes through InvokeIndexField with a fixed index of 0 rather than through
                // Invoke.
                var result = (string)InvokeIndexField("CheckedBy", 0);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public string CheckRootUid()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.CheckRootUid))
            {
                // The overload without an argument uses Invoke, while the one taking an element
                // uses InvokeIndexField.
                var result = (string)Invoke("CheckRootUID");
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public string CheckRootUid(int elem)
        {
            // The element index is logged in parentheses, for example "(2)", and passed on to
            // InvokeIndexField.
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.CheckRootUid, "({0})", elem))
            {
                var result = (string)InvokeIndexField("CheckRootUID", elem);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public string FileFullName
        {
            get
            {
                // Recorded under the FileName opcode; the detail text "FileFullName" is what tells
                // this read apart from FileName and FilePath.
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FileName, "FileFullName"))
                {
                    var result = (string)this["FileFullName"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public string FilePath
        {
            get
            {
                // Also recorded under the FileName opcode, with "FilePath" as the detail that
                // tells it apart.
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FileName, "FilePath"))
                {
                    var result = (string)this["FilePath"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }


        public string FileDate
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FileDate))
                {
                    // The date comes back as the object's string and is not parsed, so its format
                    // is whatever the object supplies.
                    var result = (string)this["FileDate"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }


        public string FileTime
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FileTime))
                {
                    // Returned as a raw string like FileDate; the two values are never combined in
                    // this class.
                    var result = (string)this["FileTime"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public string FormatName
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FormatName, "get"))
                {
                    // The getter and setter share the FormatName opcode and differ only in their
                    // "get" and "set=..." detail.
                    var result = (string)this["FormatName"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.FormatName, "set={0}", value))
                    this["FormatName"] = value;
            }
        }

        public string Name
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Name, "get"))
                {
                    // Read and written under the Name opcode, using the same "get" and "set=..."
                    // detail pattern as the other read-write properties.
                    var result = (string)this["Name"];
                    scope.SetScopeReturnValue(result);
                    return result; 
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Name, "set={0}", value))
                    this["Name"] = value;
            }
        }

        public IDocument Root
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Root))
                {
                    // The raw object from the indexer is wrapped through CreateObject the way
                    // SubDocument results are.
                    object result = this["Root"];
                    try
                    {
                        // CreateObject yields null when the object is null, instead of throwing.
                        var document = CreateObject(result);
                        scope.SetScopeReturnValue(document != null ? "success" : "fail");
                        return document;
                    }
                    catch (Exception)
                    {
                        scope.SetScopeReturnValue("fail");
                        return null;
                    }
                }
            }
        }

        public string NumPages
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.NumPages))
                {
                    // Read with a (string) cast, while NumElems below is unboxed to int, so page
                    // counts come back as text.
                    var result = (string)this["NumPages"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public int NumElems
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.NumElems))
                {
                    // Unboxed to int, so a null or non-int result throws; this count can bound the
                    // elem arguments that other members take.
                    var result = (int)this["NumElems"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public int PageId
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.PageId, "get"))
                {
                    // The setter logs the new id as "set=..." before writing it; no range is
                    // checked in either direction.
                    var result = (int)this["PageID"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.PageId, "set={0}", value))
                    this["PageID"] = value;
            }
        }

        public string Dbname
        {
            get
            {
                // The object's property is spelled "Dbname", matching this C# name, while the
                // opcode is DbName.
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.DbName, "get"))
                {
                    var result = (string)this["Dbname"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.DbName, "set={0}", value))
                    this["Dbname"] = value;
            }
        }

        public int DocType
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.DocType, "get"))
                {
                    // Read-only integer, unboxed, so a null result throws.
                    var result = (int)this["DocType"];
                    scope.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public IDocument SubDocument(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.SubDocument, "({0})", elem))
            {
                // The element index is logged as "(n)"; a null result becomes null and is recorded
                // as "fail", otherwise a new wrapper is returned and recorded as "success".
                var result = CreateObject(Invoke("SubDocument", elem));
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result; 
            }
        }


        public IBitmap Bitmap()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Bitmap))
            {
                // Fully qualified because inside this class the simple name Bitmap refers to this
                // method, which would hide the type of the same name.
                var result = Saperion.LowLevel.Api.Bitmap.CreateObject(InvokeWithProperty("Bitmap", null));
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public ISaperionCollection Frames
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Frames))
                {
                    // Each read builds a new collection around the object's current Frames value,
                    // with Frame.CreateObject as the factory for its items, so two reads give two
                    // different collection instances.
                    var result = new SaperionCollection(this["Frames"], Frame.CreateObject);
                    scope.SetScopeReturnValue(result);
                    return result; 
                }
            }
        }

        public void DeletePages(int from, int to)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.DeletePages, "{0}..{1}", from, to))
            {
                // The range is logged as "from..to", for example "1..3", and passed on unchecked,
                // so the wrapped object decides what an inverted or out-of-range pair does.
                Invoke("DeletePages", from, to);
            }
        }

        public void View(int elem, bool useExistingViewer, bool displayPage)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.View, "({0}, {1}, {2})", elem, useExistingViewer, displayPage))
            {
                // All three arguments are forwarded and logged in order, for example "(0, True,
                // False)".
                Invoke("View", elem, useExistingViewer, displayPage);
            }
        }

        public void InsertFile(string fileName)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.InsertFile, fileName))
            {
                // The file name alone is the scope detail; the file is not checked here before it
                // is forwarded.
                Invoke("InsertFile", fileName);
            }
        }

        public void InsertFile(string fileName, int before)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.InsertFile, "({0},{1})", fileName, before))
            {
                // The position is logged with the file name, for example "(scan.tif,2)", and
                // forwarded unchanged.
                Invoke("InsertFile", fileName, before);
            }
        }

        public void InsertImage(string fileName)
        {
            // The using statement has no braces and covers the single Invoke, as in Unlock.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.InsertImage, fileName))
                Invoke("InsertImage", fileName);
        }

        public void InsertImage(string fileName, int before)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.InsertImage, "({0},{1})", fileName, before))
            {
                // Forwards the position after the file name, just like the InsertFile overload
                // that takes one.
                Invoke("InsertImage", fileName, before);
            }
        }

        public bool InsertImageRef(string fileName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.InsertImageRef, fileName))
            {
                // Returns the bool that the object reports, and a false value is recorded rather
                // than thrown.
                var result = (bool)Invoke("InsertImageRef", fileName);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool InsertImageRef(string fileName, int before)
        {
            // The position is forwarded to the call, but only the file name goes into the scope
            // detail.
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.InsertImageRef, fileName))
            {
                var result = (bool)Invoke("InsertImageRef", fileName, before);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool Index(string mask)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Index, mask))
            {
                // The mask name is the scope detail and the bool result is recorded.
                var result = (bool)Invoke("Index", mask);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool TryIndex(string mask, bool userEdit)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.TryIndex, "{0}, {1}", mask, userEdit))
            {
                // Logs and forwards both the mask and the user-edit flag, for example "Default,
                // True".
                var result = (bool)Invoke("TryIndex", mask, userEdit);
                scope.SetScopeReturnValue(result);
                return result; 
            }
        }

        public void EditRevisions()
        {
            using(DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.EditRevisions))
                Invoke("EditRevisions", null);
        }

        public bool EditIndex(string maskName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.EditIndex, maskName))
            {
                // Same shape as Index: the mask name is the detail and the bool result is
                // recorded.
                var result = (bool)Invoke("EditIndex", maskName);
                scope.SetScopeReturnValue(result);
                return result;
            }
        }

        public void AddProperty(string name, bool persistent, object initialvalue)
        {
            // Only the name and the flag appear in the log; the initial value is forwarded untyped
            // and never recorded.
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.AddProperty, "'{0}', {1}", name, persistent))
            {
                Invoke("AddProperty", name, persistent, initialvalue);
            }
        }

        public void Discard(int elem)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Discard, "({0})", elem))
            {
                // The element index is logged as "(n)" and forwarded unchanged.
                Invoke("Discard", elem);
            }
        }

        public void PrintImage(int elem, string options)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.PrintImage, "({0}, '{1}')", elem, options))
            {
                // The options string is logged in quotes and passed through unchanged.
                Invoke("PrintImage", elem, options);
            }
        }

        public void EditImage()
        {
            using(DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.EditImage))
                Invoke("EditImage", null);
        }

        public void EditImage(int elem, bool useExistingViewer, bool displayPage, bool viewMdi)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.EditImage, "({0},{1},{2},{3})", elem, useExistingViewer, displayPage, viewMdi))
            {
                // All four arguments are forwarded in the order they are logged, for example
                // "(0,True,False,True)".
                Invoke("EditImage", elem, useExistingViewer, displayPage, viewMdi);
            }
        }

        public void EditImage(bool useExistingViewer, bool displayPage)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.EditImage, "({0},{1})", useExistingViewer, displayPage))
            {
                // This overload passes no element index, only the two flags.
                Invoke("EditImage", useExistingViewer, displayPage);
            }
        }

        public void Copy(int basket, string user, bool autoMode)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Copy, "({0},{1},{2})", basket, user, autoMode))
            {
                // Basket, user and mode are logged and forwarded in the same order, for example
                // "(5,jdoe,True)".
                Invoke("Copy", basket, user, autoMode);
            }
        }

        public void Copy(int basket, string user)
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Copy, "({0},{1})", basket, user))
            {
                // The same call as above without the mode argument.
                Invoke("Copy", basket, user);
            }
        }

        public bool CheckAccess(string rights)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.CheckAccess, rights))
            {
                // The rights string is the scope detail; the bool answer is unboxed, so a non-bool
                // result throws.
                var result = (bool)Invoke("CheckAccess", rights);
                scope.SetScopeReturnValue(result);
                return result; 
            }
        }

        public string Acl
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Acl, "get"))
                {
                    // The access list is read as a string, and the setter below logs the new value
                    // in full before writing it.
                    var result = (string)this["ACL"];
                    scope.SetScopeReturnValue(result);
                    return result; 
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Acl, "set={0}", value))
                    this["ACL"] = value;
            }
        }

        public IDocument Clone()
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Clone))
                return CreateObject(Invoke("Clone", null));
        }

        public IDocument CreateLink()
        {
            using (DmsRecorder.RecordScope(Reasons.Dms, OpCodes.SaperionDocumentModule.Clone, "CreateLink"))
                return CreateObject(Invoke("CreateLink", null));
        }

        internal static IDocument CreateObject(object o)
        {
            // A null object gives a null interface, which the callers above record as "fail".
            if (o == null)
                return null;
            // Each call builds a new wrapper, so two calls that return the same underlying object
            // still give two distinct Document instances.
            return new Document(o);
        }
    }
}
