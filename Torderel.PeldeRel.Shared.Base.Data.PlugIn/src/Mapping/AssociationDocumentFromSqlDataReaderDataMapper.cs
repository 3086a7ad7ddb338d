namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using System.Data.SqlClient;

    /// <summary>
    /// Provides DmsDocument to IDmsDocument (Sql data reader) mapping.
    /// </summary>
    [DmsService(typeof(IDmsDataMapper), Argument = "IDmsDocument_SqlDataReader_I_KAMMER")]
    public sealed class AssociationDocumentFromSqlDataReaderDataMapper : DocumentFromSqlDataReaderDataMapper
    {
    }
}
