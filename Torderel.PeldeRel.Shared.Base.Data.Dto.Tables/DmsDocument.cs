/*
 * A document of the archive with its row of a document index table: the context infos name the
 * table ("CtxtDocument", I_ARCHIV when none is given), the mapped properties are the row's keys and
 * index state, and the index properties are those the archive's document definition adds. A new
 * document may be changed; the data layer marks documents read from an index table read-only.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IDmsDocument))]
    public sealed class DmsDocument : DmsBaseDto, IDmsDocument, IDmsDocumentInternal
    {
        private readonly IDictionary<string, string> contextInfos;

        public DmsDocument() : this(ContextInfo.ArchiveDefaultContext)
        {
        }

        public DmsDocument(IDictionary<string, string> contextInfos) : base(DocumentTable(contextInfos))
        {
            this.contextInfos = contextInfos;
        }

        [DmsDataModelMapping("XHDOC")]
        public string XhDoc { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("UNIQUE_DOK_ID")]
        public string UniqueDocId { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("XXSYSID")]
        public int XxSysId { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        public string Name { get; set; }

        public string Subject { get; set; }

        public string FileFullName { get; set; }

        public string LeafUid { get; set; }

        public bool ReadOnly { get; set; }

        public bool IsDocumentModifiable => !ReadOnly;

        public bool IndexTableDataWins { get; set; }

        public bool IsLink { get; set; }

        public object NativeDocument { get; set; }

        public DmsDocumentProperties Properties { get; } = new DmsDocumentProperties();

        public string GetParameterValue(string name)
        {
            return contextInfos != null && contextInfos.TryGetValue(name, out var value) ? value : null;
        }

        public void Dispose()
        {
            (NativeDocument as IDisposable)?.Dispose();
            NativeDocument = null;
        }

        private static string DocumentTable(IDictionary<string, string> contextInfos)
        {
            return contextInfos != null && contextInfos.TryGetValue(ContextInfo.DocumentContextKey, out var table) ? table : "I_ARCHIV";
        }
    }
}
