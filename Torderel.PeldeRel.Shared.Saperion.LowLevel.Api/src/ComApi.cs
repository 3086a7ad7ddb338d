/*
 * Wraps the archive system's late-bound COM objects in typed classes. Their members read and write
 * named properties and call named methods through the LateBoundComObject base, then cast each
 * untyped result to the declared type. Collections take a factory delegate that turns each raw COM
 * item into the matching wrapper, and the typed user, group, profile and ACL collections hide the
 * base Add and GetEnumerator with typed versions. Management operations on collections and cursors
 * each run inside a DmsRecorder scope that closes when the call returns or throws, and most record
 * their result. SaperionComApi is the static entry point: it hands out one lazily created
 * application object, validated on every access, plus factories for documents, masks and cursors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
   /// <summary>
   /// Read-only image wrapper whose only member reads the compression value from the COM object.
   /// </summary>
   public class Bitmap : LateBoundComObject, IBitmap
   {
      public Bitmap(object o)
         : base(o)
      {
      }

      public int Compression
      {
         get
         {
            // The unboxing cast throws InvalidCastException unless the COM value arrives boxed as
            // an int, and NullReferenceException if it is null.
            return (int)this["Compression"];
         }
      }

      #region instantiators

      /// <summary>
      /// Maps a null COM reference to null instead of a wrapper around nothing, so callers can test
      /// the result directly.
      /// </summary>
      internal static IBitmap CreateObject(object o)
      {
         if (o == null)
         {
            return null;
         }
         return new Bitmap(o);
      }
      #endregion
   }

   /// <summary>
   /// Generic collection wrapper: the COM object supplies Count, Item, Add and Remove, and the
   /// delegate passed to the constructor decides which wrapper each raw item becomes.
   /// </summary>
   public class SaperionCollection : LateBoundComObject, ISaperionCollection
   {
      public delegate object CreateItemDelegate(object o);
      /// <summary>
      /// Used by Item and by every Add, including those of the derived typed collections; it
      /// receives the raw COM result, which may be null.
      /// </summary>
      internal readonly CreateItemDelegate CreateItem;

      public SaperionCollection(object o, CreateItemDelegate createItemDelegate)
         : base(o)
      {
         CreateItem = createItemDelegate;
      }

      public int Count
      {
         get
         {
            return (int)this["Count"];
         }
      }

      /// <summary>
      /// Passes the index straight to the COM Item call without a range check and returns whatever
      /// the delegate builds, for example null when a CreateObject factory receives a null item.
      /// </summary>
      public object Item(int index)
      {
         return CreateItem(Invoke("Item", index));
      }

      public object Add(string parm)
      {
         // For parm "Name" the scope detail reads Add(Name); success is recorded only when the
         // delegate returned a non-null wrapper, and if the COM call throws the scope is disposed
         // with no return value set.
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management,
            OpCodes.SaperionCollectionsModule.Add,
            string.Format("Add({0})",
                              parm)))
         {
            object o = CreateItem(Invoke("Add", parm));
            scope.SetScopeReturnValue((o != null) ? "success" : "fail");
            return o;
         }
      }

      public void Remove(int index)
      {
         // Only the index is recorded; nothing the COM call gives back is checked.
         using (DmsRecorder.RecordScope(Reasons.Management,
         OpCodes.SaperionCollectionsModule.Remove,
         string.Format("Remove({0})",
                           index)))
         {
            Invoke("Remove", index);
         }
      }

      #region IEnumerable Members
      public IEnumerator GetEnumerator()
      {
         // The scope covers only the creation of the enumerator, so the iteration that follows
         // happens after the scope has already closed.
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCollectionsModule.GetEnumerator, "")) { return new SaperionCollectionEnumerator(this); }
      }
      #endregion
   }

   /// <summary>
   /// Typed user collection; items only come out as IUser if the supplied delegate builds objects
   /// implementing IUser.
   /// </summary>
   internal class SaperionUserCollection : SaperionCollection, ISaperionUserCollection
   {
      internal SaperionUserCollection(object o, SaperionCollection.CreateItemDelegate createItemDelegate)
         : base(o, createItemDelegate)
      {
      }

      /// <summary>
      /// This hides rather than overrides the base Add, so a caller holding this object as
      /// SaperionCollection gets the base version, with its object result and the Add(...) detail
      /// instead of Users.Add(...).
      /// </summary>
      public IUser Add(string parm)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management,
            OpCodes.SaperionCollectionsModule.Add,
            string.Format("Users.Add({0})",
                              parm)))
         {
            // The as cast yields null both when COM returns no item and when the delegate builds
            // something that is not an IUser; either way the scope records fail.
            IUser acl = CreateItem(Invoke("Add", parm)) as IUser;
            scope.SetScopeReturnValue((acl != null) ? "success" : "fail");
            return acl;
         }
      }

      /// <summary>
      /// Also hides the base method: foreach over a variable of this static type binds to this
      /// public method and gets the typed enumerator, while foreach through IEnumerable still uses
      /// the base one.
      /// </summary>
      public new SaperionUserEnumerator GetEnumerator()
      {
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCollectionsModule.GetEnumerator, "")) { return new SaperionUserEnumerator(this); }
      }
   }
   /// <summary>
   /// Same pattern as the user collection, with IGroup items and a Groups.Add scope detail; Add and
   /// GetEnumerator are hidden in the same way.
   /// </summary>
   internal class SaperionGroupCollection : SaperionCollection, ISaperionGroupCollection
   {
      internal SaperionGroupCollection(object o, SaperionCollection.CreateItemDelegate createItemDelegate)
         : base(o, createItemDelegate)
      {
      }

      public IGroup Add(string parm)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management,
            OpCodes.SaperionCollectionsModule.Add,
            string.Format("Groups.Add({0})",
                              parm)))
         {
            IGroup acl = CreateItem(Invoke("Add", parm)) as IGroup;
            scope.SetScopeReturnValue((acl != null) ? "success" : "fail");
            return acl;
         }
      }

      public new SaperionGroupEnumerator GetEnumerator()
      {
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCollectionsModule.GetEnumerator, "")) { return new SaperionGroupEnumerator(this); }
      }
   }
   /// <summary>
   /// Same pattern for profiles, recorded as Profiles.Add; note that its enumerator type is
   /// SaperionProfilesEnumerator.
   /// </summary>
   internal class SaperionProfileCollection : SaperionCollection, ISaperionProfileCollection
   {
      internal SaperionProfileCollection(object o, SaperionCollection.CreateItemDelegate createItemDelegate)
         : base(o, createItemDelegate)
      {
      }

      public IProfile Add(string parm)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management,
            OpCodes.SaperionCollectionsModule.Add,
            string.Format("Profiles.Add({0})",
                              parm)))
         {
            IProfile acl = CreateItem(Invoke("Add", parm)) as IProfile;
            scope.SetScopeReturnValue((acl != null) ? "success" : "fail");
            return acl;
         }
      }

      public new SaperionProfilesEnumerator GetEnumerator()
      {
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCollectionsModule.GetEnumerator, "")) { return new SaperionProfilesEnumerator(this); }
      }
   }
   /// <summary>
   /// Same pattern for access lists, recorded as Acls.Add.
   /// </summary>
   internal class SaperionAclCollection : SaperionCollection, ISaperionAclCollection
   {
      internal SaperionAclCollection(object o, SaperionCollection.CreateItemDelegate createItemDelegate)
        : base(o, createItemDelegate)
      {
      }

      public IAcl Add(string parm)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management,
            OpCodes.SaperionCollectionsModule.Add,
            string.Format("Acls.Add({0})",
                              parm)))
         {
            IAcl acl = CreateItem(Invoke("Add", parm)) as IAcl;
            scope.SetScopeReturnValue((acl != null) ? "success" : "fail");
            return acl;
         }
      }

      public new SaperionAclEnumerator GetEnumerator()
      {
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCollectionsModule.GetEnumerator, "")) { return new SaperionAclEnumerator(this); }
      }
   }

   /// <summary>
   /// Form-control wrapper: every property is a fresh COM read or write with nothing cached, and
   /// several members consult Type first to decide whether the underlying property is read at all.
   /// </summary>
   public class Control : LateBoundComObject, IControl
   {
      public Control(object o)
         : base(o)
      {
      }

      /// <summary>Pfadangabe für Bilder.</summary>
      public string BitmapPath
      {
         get
         {
            return (string)this["BitmapPath"];
         }
      }

      /// <summary>Buttontypen.</summary>
      public ButtonType ButtonType
      {
         get
         {
            return (ButtonType)this["ButtonType"];
         }
      }

      ///<summary>Kennzeichen, ob das Steuerelement geändert werden kann; zurzeit immer true.</summary>
      public bool Enabled
      {
         get
         {
            return (bool)this["Enabled"];
         }
         set
         {
            this["Enabled"] = value;
         }
      }

      ///<summary>Höhe des Steuerelementes.</summary>
      public int Height
      {
         get
         {
            return (int)this["Height"];
         }
         set
         {
            this["Height"] = value;
         }
      }

      ///<summary>Window Handle des letzten Ereignisses (Button, Change Focus, Change Value) (Nicht bei den Job-Server).</summary>
      public int HWnd
      {
         get
         {
            return (int)this["HWnd"];
         }
         set
         {
            this["HWnd"] = value;
         }
      }

      ///<summary>Eindeutige Id des Steuerelements.</summary>
      public int IdNr
      {
         get
         {
            // The COM property name is spelled IDNr, which differs in case from the C# name.
            return (int)this["IDNr"];
         }
      }

      ///<summary>X-Position des Steuerelements.</summary>
      public int Left
      {
         get
         {
            return (int)this["Left"];
         }
         set
         {
            this["Left"] = value;
         }
      }

      ///<summary>Anzahl der verfügbaren Gruppierungsstufen, wenn Outliner-Feld.</summary>
      public int Levels
      {
         get
         {
            return (int)this["Levels"];
         }
      }

      ///<summary>Begrenzungen auf den Eingabewert, maskiert.</summary>
      public FieldLimits Limit
      {
         get
         {
            // The boxed value is unboxed into the enum, which throws unless its runtime type is
            // the enum or the enum's underlying type.
            return (FieldLimits)this["Limit"];
         }
      }

      /// <summary>Feld muss ausgefüllt sein.</summary>
      public MandatoryValues Mandatory
      {
         get
         {
            return (MandatoryValues)this["Mandatory"];
         }
         set
         {
            this["Mandatory"] = value;
         }
      }

      /// <summary>Name/Bezeichnung des Eingabefeldes.</summary>
      public string Name
      {
         get
         {
            return (string)this["Name"];
         }
      }

      /// <summary>Outliner-Levelfeld-Attribute.</summary>
      public ISaperionCollection OlLevels
      {
         get
         {
            // Type is read from COM on every call; for anything other than an outliner field the
            // collection is never requested and null is returned.
            if (Type != ControlFieldTypes.Outlinerfield)
            {
               return null;
            }
            // Each access builds a new SaperionCollection whose items are wrapped by
            // OutlinerLevel.CreateObject, so two reads give two distinct wrapper objects.
            object property = Property("OLLevels", null);
            return new SaperionCollection(property, OutlinerLevel.CreateObject);
         }
      }

      /// <summary>Variable nachhalten.</summary>
      public bool PersistentVariable
      {
         get
         {
            // The && short-circuits, so PersistentVariable is read from COM only when Type is
            // Control; for every other type the result is false without a second COM call.
            return Type == ControlFieldTypes.Control && (bool)this["PersistentVariable"];
         }
      }

      /// <summary>Ergebnis.</summary>
      public ISaperionCollection ResultFields
      {
         get
         {
            // Only table-input controls yield result fields; other types get null, and each call
            // wraps the items with ResultField.CreateObject in a new collection.
            if (Type != ControlFieldTypes.Tableinput)
            {
               return null;
            }
            object property = Property("ResultFields", null);
            return new SaperionCollection(property, ResultField.CreateObject);
         }
      }
      /// <summary>Steuerelements zusätzlich als Variable speichern. </summary>
      public bool SaveContent
      {
         get
         {
            return (bool)this["SaveContent"];
         }
         set
         {
            this["SaveContent"] = value;
         }
      }

      ///<summary>Y-Postition des Steuerelements.</summary>
      public int Top
      {
         get
         {
            return (int)this["Top"];
         }
         set
         {
            this["Top"] = value;
         }
      }

      ///<summary>Type/Art des Steuerelements.</summary>
      public ControlFieldTypes Type
      {
         get
         {
            return (ControlFieldTypes)this["Type"];
         }
      }

      ///<summary>Feldinhalt.</summary>
      public string Value
      {
         get
         {
            return (string)this["Value"];
         }
         set
         {
            this["Value"] = value;
         }
      }

      /// <summary>kennzeichnung der Variable.</summary>
      public bool Variable
      {
         get
         {
            // Same guard as PersistentVariable: false for non-Control types without reading
            // Variable.
            return Type == ControlFieldTypes.Control && (bool)this["Variable"];
         }
      }

      ///<summary>Sichtbarkeit des Steuerelements.</summary>
      public bool Visible
      {
         get
         {
            return (bool)this["Visible"];
         }
         set
         {
            this["Visible"] = value;
         }
      }

      ///<summary>Breite des Steuerelements.</summary>
      public int Width
      {
         get
         {
            return (int)this["Width"];
         }
         set
         {
            this["Width"] = value;
         }
      }

      #region instantiators

      /// <summary>
      /// Returns object rather than IControl so the method matches CreateItemDelegate and can be
      /// handed to a SaperionCollection directly.
      /// </summary>
      internal static object CreateObject(object o)
      {
         if (o == null)
         {
            return null;
         }
         return new Control(o);
      }
      #endregion
   }

   /// <summary>
   /// Cursor wrapper in which every member runs inside its own recorder scope and forwards to the
   /// same COM object.
   /// </summary>
   public class Cursor : LateBoundComObject, ICursor
   {
      public Cursor(object o)
         : base(o)
      {
      }

      public void BulkImport(string csfFilename, string loaderFilename, int threads, int memory)
      {
         // The detail is formatted from all four arguments, for example a.csf,b.ldr,4,256 for
         // those values; nothing is returned or recorded as a result.
         using (DmsRecorder.RecordScope(Reasons.Management,
                                        OpCodes.SaperionCursorModule.BulkImport,
                                        "{0},{1},{2},{3}", csfFilename, loaderFilename, threads, memory))
         {
            Invoke("BulkImport", csfFilename, loaderFilename, threads, memory);
         }
      }

      public int ImportEx(string loaderFilename)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.ImportEx, loaderFilename))
         {
            // The int result is recorded in the scope and returned unchanged; the cast throws if
            // COM returns anything other than a boxed int.
            int lastce = (int)Invoke("ImportEx", loaderFilename);
            scope.SetScopeReturnValue(lastce);
            return lastce;
         }
      }


      public bool Export(string csfFilename)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Export, csfFilename))
         {
            bool result = (bool)Invoke("Export", csfFilename);
            scope.SetScopeReturnValue(result);
            return result;
         }
      }

      /// <summary>
      /// Same as the one-argument Export, but mode is passed as a second COM argument and the
      /// detail then reads file,mode.
      /// </summary>
      public bool Export(string csfFilename, int mode)
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Export, "{0},{1}", csfFilename, mode))
         {
            bool result = (bool)Invoke("Export", csfFilename, mode);
            scope.SetScopeReturnValue(result);
            return result;
         }
      }

      public int Count
      {
         get
         {
            // Unlike the collections' Count, every read of this Count opens a recorder scope, so a
            // loop condition on it records once per iteration.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Count, ""))
            {
               int result = (int)this["Count"];
               scope.SetScopeReturnValue(result);
               return result;
            }
         }
      }

      public bool First()
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.First, ""))
         {
            // Each navigation call records and returns its bool result; First, Next, Prev and Last
            // differ only in the COM method name and the opcode.
            bool result = (bool)Invoke("First", null);
            scope.SetScopeReturnValue(result);
            return result;
         }
      }

      public bool Next()
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Next, ""))
         {
            bool result = (bool)Invoke("Next", null);
            scope.SetScopeReturnValue(result);
            return result;
         }
      }

      public bool Prev()
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Prev, ""))
         {
            bool result = (bool)Invoke("Prev", null);
            scope.SetScopeReturnValue(result);
            return result;
         }
      }

      public bool Last()
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Last, ""))
         {
            bool result = (bool)Invoke("Last", null);
            scope.SetScopeReturnValue(result);
            return result;
         }
      }

      public void Show(string title)
      {
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Show, title))
         {
            Invoke("Show", title);
         }
      }

      public IDocument Document
      {
         get
         {
            // Inside Cursor the simple name Document would bind to this property, so the type is
            // reached through the namespace segment Api.
            using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Document, "")) { return Api.Document.CreateObject(this["Document"]); }
         }
      }

      public string GetIndexLine(char separator)
      {
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.GetIndexLine, "{0}", separator))
         {
            // The separator becomes a one-character string under the invariant culture and is
            // passed as the argument of the parameterised IndexLine property, so ';' is sent as
            // ";".
            return (string)Property("IndexLine", separator.ToString(CultureInfo.InvariantCulture));
         }
      }

      public string Dbname
      {
         get
         {
            // The detail text is the literal get, and the name that was read is recorded as the
            // scope's return value.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.DbName, "get"))
            {
               string result = (string)this["Dbname"];
               scope.SetScopeReturnValue(result);
               return result;
            }
         }
      }

      public void Close()
      {
         // The cast gives null the static type string, so overload resolution of RecordScope
         // treats it as the string detail argument.
         using (DmsRecorder.RecordScope(Reasons.Management, OpCodes.SaperionCursorModule.Close, (string)null))
         {
            Invoke("Close");
         }

      }

      /// <summary>
      /// Null in gives null out, so AttachCursor can pass a missing cursor through without creating
      /// a wrapper.
      /// </summary>
      internal static ICursor CreateObject(object o)
      {
         if (o == null)
         {
            return null;
         }
         return new Cursor(o);
      }
   }

   /// <summary>
   /// Read-only field-definition wrapper; several COM property names (hasLookupTable, isIndex and
   /// the other is-flags) are passed in lower case exactly as written.
   /// </summary>
   public class DdcField : LateBoundComObject, IDdcField
   {
      public DdcField(object o)
         : base(o)
      {
      }

      public bool HasLookupTable
      {
         get
         {
            return (bool)this["hasLookupTable"];
         }
      }

      public bool IsIndex
      {
         get
         {
            return (bool)this["isIndex"];
         }
      }

      public bool IsMandatory
      {
         get
         {
            return (bool)this["isMandatory"];
         }
      }

      public bool IsMultiValue
      {
         get
         {
            return (bool)this["isMultiValue"];
         }
      }

      public bool IsUnique
      {
         get
         {
            return (bool)this["isUnique"];
         }
      }

      public int Length
      {
         get
         {
            return (int)this["Length"];
         }
      }

      public string LookupTableDef
      {
         get
         {
            return (string)this["LookupTableDef"];
         }
      }

      public string LookupTableField
      {
         get
         {
            return (string)this["LookupTableField"];
         }
      }

      public bool LookupTablesDirect
      {
         get
         {
            return (bool)this["LookupTablesDirect"];
         }
      }

      public string LookupTableMask
      {
         get
         {
            return (string)this["LookupTableMask"];
         }
      }

      public string MultiValueSeparators
      {
         get
         {
            return (string)this["MultiValueSeparators"];
         }
      }

      public string Name
      {
         get
         {
            return (string)this["Name"];
         }
      }

      public int Type
      {
         get
         {
            // Type is returned as a raw int with no enum mapping, unlike Control.Type.
            return (int)this["Type"];
         }
      }

      public string TypeText
      {
         get
         {
            return (string)this["TypeText"];
         }
      }

      /// <summary>
      /// Public and returning object, so it fits CreateItemDelegate for collections of field
      /// definitions.
      /// </summary>
      public static object CreateObject(object o)
      {
         if (o == null)
         {
            return null;
         }
         return new DdcField(o);
      }
   }

   /// <summary>
   /// Static entry point; only Application touches shared state, and the factories build a new
   /// wrapper on each call.
   /// </summary>
   public static class SaperionComApi
   {
      public static ISaperionApplication Application
      {
         get
         {
            // Validation runs on every access before the shared instance is returned, so each
            // caller gets an instance that has just passed AssureValid, or whatever that call
            // throws.
            InternalApplication.Instance.AssureValid();
            return InternalApplication.Instance;
         }
      }

      public static IDocument NewDocument()
      {
         // Uses the parameterless Document constructor, whereas CreateDocumentFromObject wraps an
         // existing COM reference.
         return new Document();
      }

      public static IDocument CreateDocumentFromObject(object comRef)
      {
         // Constructs directly with no null check, as CreateMaskFromObject also does, so a null
         // comRef still yields a wrapper object.
         return new Document(comRef);
      }

      public static IMask CreateMaskFromObject(object comRef)
      {
         return new Mask(comRef);
      }

      public static ICursor AttachCursor(object o)
      {
         // Goes through Cursor.CreateObject, so a null reference returns null rather than a
         // wrapper.
         return Cursor.CreateObject(o);
      }

      /// <summary>
      /// Holds the single application instance. Because the class has an explicit static
      /// constructor, the runtime runs it exactly once, on first access to Instance, which means
      /// the first Application read; other threads wait until it finishes.
      /// </summary>
      private static class InternalApplication
      {
         internal static readonly SaperionApplication Instance;
         static InternalApplication()
         {
            // If this constructor throws, the type stays unusable, and every later Application
            // read throws TypeInitializationException for the rest of the application domain.
            Instance = new SaperionApplication();
         }
      }
   }

}
