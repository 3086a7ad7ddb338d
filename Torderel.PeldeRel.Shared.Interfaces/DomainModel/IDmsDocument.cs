/*
 * A document of the archive as the program handles it: the keys of its index row (XHDOC,
 * UNIQUE_DOK_ID, XXSYSID, SYSROWID), its index state, its index properties, its names and file,
 * and the context infos it was created for. Disposing it releases the archive's document.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IDmsDocument : IDmsBaseDto, IDisposable
    {
        string XhDoc { get; set; }

        string UniqueDocId { get; set; }

        int XxSysId { get; set; }

        string SysRowId { get; set; }

        int SysIndexState { get; set; }

        DateTime SysTimeStamp { get; set; }

        string Name { get; set; }

        string Subject { get; set; }

        string FileFullName { get; set; }

        string LeafUid { get; set; }

        bool ReadOnly { get; }

        DmsDocumentProperties Properties { get; }

        /// <summary>The value of the context info of the name, e.g. "CtxtDocument"; null when not given.</summary>
        string GetParameterValue(string name);
    }
}
