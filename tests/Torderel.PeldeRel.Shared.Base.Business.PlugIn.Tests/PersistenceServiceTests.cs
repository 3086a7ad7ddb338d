/*
 * The business layer's services as other parts reach them through the root work item's services,
 * on the DMS database (the SQL Server replacement): clients, case files found by their court
 * reference, a company with its structures, key/value settings, and the settings row with its
 * placeholder client. Data errors reach the callers as DmsBusinessException.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.Shared.Base.Business;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Business;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Xunit;

namespace Torderel.PeldeRel.Shared.Base.Business.PlugIn.Tests
{
    /// <summary>
    /// Derives from RolledBackTest, so each test runs inside the transaction its base constructor
    /// begins on the thread's shared connection, and that transaction is disposed, not committed,
    /// after the test.
    /// </summary>
    public class PersistenceServiceTests : RolledBackTest
    {
        [Fact]
        public void TheServicesOfBothLayers_AreRegisteredWhenTheirAssembliesLoad()
        {
            // IsType checks the exact registered class, so a subclass or another implementation
            // registered for the interface fails here. The services come from the single workplace
            // that BusinessLayer starts lazily with both assemblies.
            Assert.IsType<ClientPersistenceService>(BusinessLayer.Service<IClientPersistenceService>());
            Assert.IsType<OrderPersistenceService>(BusinessLayer.Service<IOrderPersistenceService>());
            Assert.IsType<BranchPersistenceService>(BusinessLayer.Service<IBranchPersistenceService>());
            Assert.IsType<ConfigurationService>(BusinessLayer.Service<IConfigurationService>());
            Assert.IsType<DmsDataModelAccessService>(BusinessLayer.Service<IDmsDataModelAccessService>());
            Assert.IsType<DmsDataModelConnectionManager>(BusinessLayer.Service<IDmsDataModelConnectionManager>());
            Assert.IsType<CaseFileDataConsistencyManager>(BusinessLayer.Service<ICaseFileDataConsistencyManager>());
        }

        [Fact]
        public void Client_IsInsertedFoundByGuidAndId_AndUpdated_WhileDataErrorsBecomeBusinessErrors()
        {
            var clients = BusinessLayer.Service<IClientPersistenceService>();
            // InsertClient returns the stored client with its generated Identifier, which the
            // lookups below compare against.
            var client = clients.InsertClient(BusinessLayer.NewClient("Schmidt KG"));

            // NewClient stores the Guid as Guid.ToString(), the hyphenated form, so new Guid(...)
            // parses it back to the same value.
            var byGuid = clients.GetClientByGuid(new Guid(client.Guid));
            Assert.Equal(client.Identifier, byGuid.Identifier);
            byGuid.Street = "Hauptstraße 1";
            clients.UpdateClient(byGuid);
            // Reads the client again by id instead of checking byGuid, so the assertion sees the
            // stored row and not the object that was just changed.
            Assert.Equal("Hauptstraße 1", clients.GetClientById(client.Identifier).Street);

            var tooLong = BusinessLayer.NewClient("Zu lang");
            // Fifteen digits are taken as too long for the zip column. The assertion expects the
            // data layer's DmsDataAccessException as the inner exception of the
            // DmsBusinessException that InsertClient throws.
            tooLong.Zip = "123456789012345";
            Assert.IsType<DmsDataAccessException>(Assert.Throws<DmsBusinessException>(() => clients.InsertClient(tooLong)).InnerException);

            // The cast needs ClientBusinessService to be the registered implementation; any other
            // class throws InvalidCastException before validation runs.
            var validation = (ClientBusinessService)BusinessLayer.Service<IClientBusinessService>();
            validation.Validate(client);
            // A number of only whitespace must fail validation, so Validate treats blank text as
            // missing, not just null or empty text.
            client.Number = " ";
            Assert.Throws<DmsBusinessException>(() => validation.Validate(client));
        }

        [Fact]
        public void CaseFile_IsFoundByTheNumberOfItsCourtReference_WithTheCopiesOfItsOrderAndClient()
        {
            var client = BusinessLayer.Service<IClientPersistenceService>().InsertClient(BusinessLayer.NewClient("Mandantin"));
            var order = DmsServiceProvider.GetDto<IOrder>();
            // Unique values keep this order and case file apart from any other rows, because the
            // reads below go by these numbers alone.
            order.YearNumber = BusinessLayer.Unique(15);
            order.Name = "Klage";
            order.Client = client;
            BusinessLayer.Service<IOrderPersistenceService>().InsertOrder(order);

            var caseFile = DmsServiceProvider.GetDto<ICaseFile>();
            caseFile.CaseFileReference.Number = BusinessLayer.Unique(20);
            caseFile.CaseFileReference.Rubrum = "Schmidt ./. Meier";
            caseFile.CaseFileReference.Year = 2021;
            caseFile.Order = order;
            caseFile.Client = client;
            caseFile.AccountingClerkNumber = 4;
            var caseFiles = BusinessLayer.Service<ICaseFilePersistenceService>();
            caseFiles.InsertCaseFile(caseFile);

            // The lookup goes only by the court reference number. Order, client and accounting
            // clerk all come back with the case file and are checked against what was written.
            var read = caseFiles.GetCaseFileByNumber(caseFile.CaseFileReference.Number);
            Assert.Equal("Schmidt ./. Meier", read.CaseFileReference.Rubrum);
            Assert.Equal(2021, read.CaseFileReference.Year);
            Assert.Equal(order.YearNumber, read.Order.YearNumber);
            Assert.Equal("Klage", read.Order.Name);
            Assert.Equal("Mandantin", read.Client.Name);
            Assert.Equal(4, read.AccountingClerkNumber);
            // PartnerNumber was never set, so it reads back as null rather than zero.
            Assert.Null(read.PartnerNumber);
        }

        [Fact]
        public void Company_IsStoredWithItsStructures_AndFilledWithThemAgain()
        {
            var company = DmsServiceProvider.GetDto<ICompany>();
            company.Name = BusinessLayer.Unique(20);
            var branch = DmsServiceProvider.GetDto<IBranch>();
            branch.Name = "Nord";
            var subjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>();
            subjectGroup.Name = "Steuern";
            var costCentre = DmsServiceProvider.GetDto<ICostCentre>();
            costCentre.Name = "Verwaltung";
            company.Branches = new[] { branch };
            company.SubjectGroups = new[] { subjectGroup };
            company.CostCentres = new[] { costCentre };
            var companies = BusinessLayer.Service<ICompanyPersistenceService>();
            // One call writes the company and the branch, subject group and cost centre lists
            // attached to it, and sets company.Identifier, which the read below uses.
            companies.InsertCompany(company);

            // GetCompanyById returns the company row. FillStructures then loads its three
            // structure lists, which the assertions expect to hold exactly one entry each.
            var read = companies.FillStructures(companies.GetCompanyById(company.Identifier));
            Assert.Equal(company.Name, read.Name);
            Assert.Equal("Nord", read.Branches.Single().Name);
            Assert.Equal("Steuern", read.SubjectGroups.Single().Name);
            Assert.Equal("Verwaltung", read.CostCentres.Single().Name);
            // Checks the back reference: the stored branch points to the company's generated id.
            Assert.Equal(company.Identifier, read.Branches.Single().Company.Identifier);
        }

        [Fact]
        public void GetProperty_WritesTheDefaultWhenTheSettingIsMissing_AndKeepsAStoredOne()
        {
            var properties = BusinessLayer.Service<IPropertyPersistenceService>();
            var name = "Test" + BusinessLayer.Unique(20);

            // The setting is missing, so the default 5 is returned and also written, as text "5",
            // which the next line reads.
            Assert.Equal(5, properties.GetProperty(name, 5));
            Assert.Equal("5", properties.GetPropertyByName(name).Value);
            // The stored 5 wins over the new default 9.
            Assert.Equal(5, properties.GetProperty(name, 9));

            // Overwrites the setting with the current time. The pattern below expects text such as
            // 2022-05-06 07:08:09.123.
            properties.SetPropertyDateTimeNow(name);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$", properties.GetPropertyByName(name).Value);
            // The stored timestamp is not an integer, so GetProperty falls back to the default 9.
            Assert.Equal(9, properties.GetProperty(name, 9));
        }

        [Fact]
        public void SettingsRow_GivesTheMasterDataSystem_TheNameFormat_AndThePlaceholderClientAndOrder()
        {
            var client = BusinessLayer.Service<IClientPersistenceService>().InsertClient(BusinessLayer.NewClient("Platzhalter"));
            var order = DmsServiceProvider.GetDto<IOrder>();
            order.YearNumber = BusinessLayer.Unique(15);
            BusinessLayer.Service<IOrderPersistenceService>().InsertOrder(order);
            // The year-2999 timestamp marks this row; the DELETE in finally removes it by this
            // value (SYSTIMESTAMP >= @time).
            var newest = new DateTime(2999, 1, 1);
            // Each column feeds one assertion below: STAMMDATEN to the master-data checks, SCHEME
            // to the name format, ORDER_MA to nothing checked here, PH_MANDANT_ID to the
            // placeholder client and PH_AUFTRAG_AJ_NR to the placeholder order's year number.
            BusinessLayer.Sql("INSERT INTO SYS_TORDEREL (STAMMDATEN, SCHEME, ORDER_MA, PH_MANDANT_ID, PH_AUFTRAG_AJ_NR, SYSTIMESTAMP, SYSINDEXSTATE) VALUES ('EoComfort', '02_RA', 'Vorname Nachname', @client, @order, @time, 0)",
                "@client", client.Identifier, "@order", order.YearNumber, "@time", newest);
            // try/finally removes the inserted settings row even when an assertion fails.
            try
            {
                var configuration = BusinessLayer.Service<IConfigurationService>();
                Assert.True(configuration.IsMasterDataSystemEoComfort());
                Assert.False(configuration.IsMasterDataSystemEoClassic());
                Assert.Equal(FormatTypeResponsibleEmployeeOrPartner.FormatTypeV30, configuration.GetFormatTypeResponsibleEmployeeOrPartner());
                Assert.Equal("Platzhalter", BusinessLayer.Service<IClientPersistenceService>().GetAdvocateDefault().Name);
                Assert.Equal(order.YearNumber, BusinessLayer.Service<IOrderPersistenceService>().GetAdvocateDefault().YearNumber);

                var sync = new DateTime(2022, 5, 6, 7, 8, 9);
                // Writes the sync date into the settings row. Reading it back must return the same
                // second-precise DateTime.
                BusinessLayer.Service<ISysTorderelPersistenceService>().UpdateCaseFileSyncDate(sync);
                Assert.Equal(sync, BusinessLayer.Service<ISysTorderelPersistenceService>().GetSysTorderel().CaseFileSyncDate);
            }
            finally
            {
                BusinessLayer.Sql("DELETE FROM SYS_TORDEREL WHERE SYSTIMESTAMP >= @time", "@time", newest);
            }
        }
    }
}
