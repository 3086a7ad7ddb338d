/*
 * The parts of the data layer that run without the database: the translation of filter
 * expressions into the WHERE clause and parameters (through the column marks of the DTOs and the
 * relations of the embedded mapping metadata), the parameters of a DTO with its related records,
 * and the lookup of the data managers, composite services and mappers by their arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Base.Data.DataManager;
using Torderel.PeldeRel.Shared.Base.Data.Mapping;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Xunit;

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn.Tests
{
    public class MappingTests
    {
        [Fact]
        public void FilterExpressions_BecomeAWhereClauseOverTheMappedColumns_WithNumberedParameters()
        {
            IDictionary<string, object> parameters;
            var clients = new ProbeManager<IClient>();
            var id = " 4711 ";

            Assert.Equal("(([MANDANT_BEZ] = @P0) AND ([SYSINDEXSTATE] < @P1))", clients.Where(out parameters, c => c.Name == "Müller" && c.SysIndexState < 65000));
            Assert.Equal(new object[] { "Müller", 65000 }, new[] { parameters["@P0"], parameters["@P1"] });

            // null becomes IS / IS NOT without a parameter; a method call on a captured value is
            // evaluated; several expressions are joined with AND and keep counting.
            Assert.Equal("(([MANDANT_GUID] IS NULL) OR ([MANDANT_GUID] != @P0)) AND ([MANDANT_ID] = @P1) AND  NOT (([MANDANT_NR] = @P2))",
                clients.Where(out parameters, c => c.Guid == null || c.Guid != "x", c => c.Identifier == id.Trim(), c => !(c.Number == "1")));
            Assert.Equal("4711", parameters["@P1"]);
            Assert.Equal(3, parameters.Count);

            // A member of a related DTO is the master column that the mapping metadata names.
            Assert.Equal("([ARP_BEREICH_LINK] = @P0)", new ProbeManager<IFolder>().Where(out parameters, f => f.Area.Identifier == 7));
            Assert.Equal("([RA_AKTEN_NR] = @P0)", new ProbeManager<ICaseFile>().Where(out parameters, c => c.CaseFileReference.Number == "2021/17"));

            // A nullable column compared with a plain value inside && (the compiler converts the value).
            int partner = 12;
            Assert.Equal("(([RA_PARTNER] = @P0) AND ([RA_PARTNER_NR] =   (@P1)))", new ProbeManager<ICaseFile>().Where(out parameters, c => c.Partner == "Berg" && c.PartnerNumber == partner));
            Assert.Equal(12, parameters["@P1"]);

            // A property without a column cannot be filtered on.
            Assert.Throws<InvalidFilterCriteriaException>(() => clients.Where(out parameters, c => c.PartnerId == 1));
        }

        [Fact]
        public void DtoParameters_AreNamedAfterTheColumns_TakeTheRelatedRecordsValues_AndEmptyTextAsNull()
        {
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Name = "Müller";
            client.Street = "";
            client.Company.Identifier = 12;
            client.Company.Name = "Kanzlei Nord";
            client.Branch.Identifier = "NL00000001";

            var parameters = new ProbeManager<IClient>().Parameters(client).Cast<System.Data.SqlClient.SqlParameter>().ToDictionary(p => p.ParameterName, p => p.Value);

            Assert.Equal("Müller", parameters["MANDANT_BEZ"]);
            Assert.Equal(DBNull.Value, parameters["MANDANT_STR"]);
            Assert.Equal(12, parameters["KZL_UNT_ID"]);
            Assert.Equal("Kanzlei Nord", parameters["MANDANT_UNTERNEHMEN"]);
            Assert.Equal("NL00000001", parameters["KZL_NL_ID"]);
            Assert.Equal(DBNull.Value, parameters["KZL_SG_ID"]);
            Assert.False(parameters.ContainsKey("MANDANT_PARTNER_ID"));
        }

        [Fact]
        public void Services_AreFoundByTheirArguments_AndDtosAreNewEachTime()
        {
            Assert.IsType<ClientDataModelManager>(DmsServiceProvider.GetService(typeof(IClient), "IClient_DataManager"));
            Assert.IsType<ClientDtoFromSqlDataReaderDataMapper>(DmsServiceProvider.GetService<IDmsDataMapper>("IClient_SqlDataReader"));
            Assert.IsType<ArchiveDocumentFromSqlDataReaderDataMapper>(DmsServiceProvider.GetService<IDmsDataMapper>("IDmsDocument_SqlDataReader_I_ARCHIV"));

            Assert.IsType<ClientDataModelCompositeService>(DataLayer.Access<IClient>());
            Assert.IsType<DmsDataModelCompositeService<IAccessList>>(DataLayer.Access<IAccessList>());
            Assert.IsType<AssociationDataModelCompositeService>(DataLayer.Access<IDmsDocument>(ContextInfo.AssociationDefaultContext));
            Assert.Same(DataLayer.Access<IClient>(), DataLayer.Access<IClient>());

            var first = DmsServiceProvider.GetDto<IClient>();
            Assert.NotSame(first, DmsServiceProvider.GetDto<IClient>());
            Assert.NotNull(first.Company);
            Assert.False(first.Modified);
            Assert.Equal("I_KAMMER", DmsServiceProvider.GetDto<IDmsDocument>(ContextInfo.AssociationDefaultContext).GetParameterValue("CtxtDocument"));
        }

        [Fact]
        public void ReadOnlyLookups_RefuseToWrite()
        {
            var access = DataLayer.Access<IDebCred>();
            Assert.Throws<NotSupportedException>(() => access.Insert(DmsServiceProvider.GetDto<IDebCred>()));
            Assert.Throws<NotSupportedException>(() => access.Delete(d => d.Number == "1"));
        }
    }
}
