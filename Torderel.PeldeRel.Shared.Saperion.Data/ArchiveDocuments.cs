/*
 * What the archive back end shares: the archive client (ISaperionApplication of
 * DmsServiceProvider), the archive's document object of a DMS document (kept as its native
 * document), its archive table (the document's own, else the document context CtxtDocument, else
 * I_ARCHIV), copying the index values of the archive's document into the document's properties
 * (one property per field of the table, and the revision's number and comment, SvRevVersion and
 * SvRevComment, which the archive keeps with the document but not in its table) and of changed or
 * set properties back, its keys and index state (SYSINDEXSTATE), and a DMS document for an archive
 * document (as sub-documents are handed out).
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    internal static class ArchiveDocuments
    {
        private static readonly string[] RevisionProperties = { "SvRevVersion", "SvRevComment" };

        public const string IndexStateField = "SYSINDEXSTATE";

        public static ISaperionApplication Application => DmsServiceProvider.GetService<ISaperionApplication>();

        public static IDocument Native(IDmsDocument document)
        {
            return document?.AsDmsDocumentInternal().NativeDocument as IDocument;
        }

        public static string Table(IDmsDocument document)
        {
            var native = Native(document);
            if (native != null && !string.IsNullOrEmpty(native.Dbname))
                return native.Dbname;
            return document?.GetParameterValue(ContextInfo.DocumentContextKey) ?? "I_ARCHIV";
        }

        public static IEnumerable<string> FieldNames(string table)
        {
            return Application.DdcFields(table).Cast<IDdcField>().Select(field => field.Name).ToList();
        }

        /// <summary>The table's fields as properties of the document (added where missing), with the archive's values.</summary>
        public static void ReadProperties(IDmsDocument document, IDocument native)
        {
            var fields = FieldNames(native.Dbname).ToList();
            foreach (var name in fields.Concat(RevisionProperties))
            {
                var property = document.Properties[name];
                if (property == null)
                {
                    property = new DmsDocumentProperty(name, fields.Contains(name));
                    document.Properties.Add(property);
                }
                var value = native.GetProperty(name) ?? string.Empty;
                var modifiable = property.AsModifiable();
                modifiable.DatastoreValueProperty = value;
                modifiable.StringValueProperty = value;
                modifiable.ModifiedProperty = false;
            }
        }

        /// <summary>Writes the properties that were changed, or all that hold a value, into the archive's document.</summary>
        public static void WriteProperties(IDmsDocument document, IDocument native, bool onlyModified)
        {
            foreach (var property in document.Properties)
            {
                var modifiable = property.AsModifiable();
                if (onlyModified ? modifiable.ModifiedProperty : !string.IsNullOrEmpty(property.StringValue))
                {
                    native.SetProperty(property.Name, property.StringValue ?? string.Empty);
                    modifiable.ModifiedProperty = false;
                }
            }
        }

        /// <summary>The keys, names, file and index state of the document from its archive document.</summary>
        public static void ReadKeys(IDmsDocument document, IDocument native)
        {
            document.XhDoc = native.HexUid;
            document.Name = native.Name;
            document.FileFullName = native.FileFullName;
            document.Subject = native.GetProperty("BETREFF");
            var uniqueDocId = native.GetProperty("UNIQUE_DOK_ID");
            if (!string.IsNullOrEmpty(uniqueDocId))
                document.UniqueDocId = uniqueDocId;
            int indexState;
            if (int.TryParse(native.GetProperty(IndexStateField), NumberStyles.Integer, CultureInfo.InvariantCulture, out indexState))
                document.SysIndexState = indexState;
        }

        /// <summary>A new DMS document of the table, read-only or not, for the archive document.</summary>
        public static IDmsDocument Wrap(IDocument native, bool isReadonly)
        {
            var document = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string> { { ContextInfo.DocumentContextKey, native.Dbname } });
            var internalDocument = document.AsDmsDocumentInternal();
            internalDocument.NativeDocument = native;
            internalDocument.ReadOnly = isReadonly;
            ReadProperties(document, native);
            ReadKeys(document, native);
            return document;
        }
    }
}
