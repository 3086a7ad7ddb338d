/*
 * Exposes the document mapping inherited from DocumentFromSqlDataReaderDataMapper under two
 * service Arguments. Neither subclass adds or overrides anything.
 */
using System.Data.SqlClient;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    /// <summary>
    /// Only the Argument suffix sets this apart from the mapper below; both map rows identically.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IDmsDocument_SqlDataReader_I_BELEG")]
    public sealed class RecordDocumentFromSqlDataReaderDataMapper : DocumentFromSqlDataReaderDataMapper
    {
    }

    [DmsService(typeof(IDmsDataMapper), Argument = "IDmsDocument_SqlDataReader_I_ARCHIV")]
    public sealed class ArchiveDocumentFromSqlDataReaderDataMapper : DocumentFromSqlDataReaderDataMapper
    {
    }
}
