/*
 * The index form of a test as the archive client runs it: a new document of the archive client
 * stand-in (its settings copied into a new folder without the DMS database, so that its documents
 * leave no rows there; logged in as OCR) indexed with the mask
 * "Archiv", whose client object the mask services get. Master data goes into the DMS database
 * through the shared layer's services, within a transaction of the test's thread that is rolled
 * back when the form is disposed.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.Data;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Tests
{
    internal sealed class IndexForm : IDisposable
    {
        private static readonly Random Numbers = new Random();
        private readonly IConnectionHandler transaction;

        static IndexForm()
        {
            var bin = Path.GetDirectoryName(typeof(SaperionApplication).Assembly.Location);
            var folder = Path.Combine(Path.GetTempPath(), "archive-" + Guid.NewGuid().ToString("N"));
            var settings = XDocument.Load(Path.Combine(bin, "Saperion.settings.xml"));
            var folders = settings.Root.Element("Folders");
            foreach (var name in new[] { "Masks", "Documents", "Ini" })
                folders.SetAttributeValue(name, Path.Combine(folder, name));
            Directory.CreateDirectory(Path.Combine(folder, "Masks"));
            File.Copy(Path.Combine(bin, "Saperion", "Masks", "Archiv.QBE"), Path.Combine(folder, "Masks", "Archiv.QBE"));
            settings.Root.Element("DmsDatabase")?.Remove();
            settings.Save(Path.Combine(folder, "Saperion.settings.xml"));
            Environment.SetEnvironmentVariable("SAPERION_SETTINGS", Path.Combine(folder, "Saperion.settings.xml"));
            MaskFolder = Path.Combine(folder, "Masks");
            Application = DmsServiceProvider.GetService<ISaperionApplication>();
            Application.Login("OCR", "geheim");
        }

        public IndexForm(string contextContainer = null, string mask = "Archiv")
        {
            transaction = new DmsDataModelConnectionManager(DmsServiceProvider.GetService<IConnectionManager>()).GetConnectionHandler();
            transaction.BeginTransaction();
            Document = Application.CreateDoc();
            if (contextContainer != null)
                Document.AddProperty("DvApplicationContext", false, contextContainer);
            Document.Index(mask);
            Mask = Application.FindMaskByName(mask);
            Raw = ((INativeObjectSupplier)Mask).NativeObject;
        }

        public static ISaperionApplication Application { get; }

        public static string MaskFolder { get; }

        public IDocument Document { get; }

        public IMask Mask { get; }

        /// <summary>The archive client's own mask object, as the client hands it to the mask services.</summary>
        public object Raw { get; }

        public string this[string field]
        {
            get { return Mask.Field(field); }
            set { Mask.SetField(field, value); }
        }

        public IControl Control(string field) => Mask.Controls.Cast<IControl>().Single(c => c.Name == field);

        public static T Service<T>(string argument = null) where T : class => DmsServiceProvider.GetService<T>(argument);

        public static string Digits(int length) => string.Concat(Enumerable.Range(0, length).Select(i => (char)('0' + Numbers.Next(i == 0 ? 1 : 0, 10))));

        #region master data

        public ICompany Company()
        {
            var company = DmsServiceProvider.GetDto<ICompany>();
            company.Name = "Kanzlei " + Digits(6);
            company.Number = Digits(6);
            var branch = DmsServiceProvider.GetDto<IBranch>();
            branch.Name = "Nord " + Digits(6);
            branch.Number = "11";
            var subjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>();
            subjectGroup.Name = "Steuern " + Digits(6);
            subjectGroup.Number = "22";
            company.Branches = new[] { branch };
            company.SubjectGroups = new[] { subjectGroup };
            var companies = Service<ICompanyPersistenceService>();
            var stored = companies.FillStructures(companies.InsertCompany(company));
            // Structures of earlier runs may point at a company number that is free again.
            stored.Branches = stored.Branches.Where(b => b.Name == branch.Name).ToList();
            stored.SubjectGroups = stored.SubjectGroups.Where(g => g.Name == subjectGroup.Name).ToList();
            return stored;
        }

        public IClient Client(ICompany company)
        {
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Name = "Mandant " + Digits(6);
            client.Number = Digits(8);
            client.Guid = Guid.NewGuid().ToString();
            client.Group = "Gewerbe";
            client.CompetenceMandateResponsibility = "Schulz, Petra";
            client.Company = company;
            client.Branch = company.Branches.Single();
            client.SubjectGroup = company.SubjectGroups.Single();
            return Service<IClientPersistenceService>().InsertClient(client);
        }

        /// <summary>An order of the client with a number in the form the mask keeps it, e.g. "2024 - 123456".</summary>
        public IOrder Order(IClient client)
        {
            var order = DmsServiceProvider.GetDto<IOrder>();
            order.YearNumber = "2024 - " + Digits(6);
            order.Name = "Jahresabschluss " + Digits(4);
            order.ResponsibleEmployee = "Berger, Hans";
            order.Client = client;
            order.Company = client.Company;
            order.Branch = client.Branch;
            order.SubjectGroup = client.SubjectGroup;
            return Service<IOrderPersistenceService>().InsertOrder(order);
        }

        /// <summary>A case file of the order, numbered like "123456-2024/001:00", with its clerk and partner.</summary>
        public ICaseFile CaseFile(IOrder order, int clerk, int partner)
        {
            var caseFile = DmsServiceProvider.GetDto<ICaseFile>();
            caseFile.CaseFileReference.Number = Digits(6) + "-2024/001:00";
            caseFile.CaseFileReference.Rubrum = "Mandant ./. Finanzamt " + Digits(4);
            caseFile.CaseFileReference.Year = 2024;
            caseFile.Order = order;
            caseFile.Client = order.Client;
            caseFile.AccountingClerkNumber = clerk;
            caseFile.PartnerNumber = partner;
            return Service<ICaseFilePersistenceService>().InsertCaseFile(caseFile);
        }

        /// <summary>A user of the archive with this long name; the result is the employee number.</summary>
        public int Employee(string longName)
        {
            var number = int.Parse(Digits(6));
            Sql("INSERT INTO XSUSR_Schema (ID, ANMELDENAME, LANGNAME, PNR, SYSINDEXSTATE) VALUES (@id, @login, @name, @number, 0)",
                "@id", number, "@login", "u" + number, "@name", longName, "@number", number.ToString());
            return number;
        }

        /// <summary>An area with a folder with a register of the filing plan; the result is the register.</summary>
        public IRegister Register(string area, string folder, string register)
        {
            var access = Service<IDmsDataModelAccessService>();
            var newArea = DmsServiceProvider.GetDto<IArea>();
            newArea.Identifier = int.Parse(Digits(8));
            newArea.Description = newArea.Name = area;
            access.AsDataModelAccess<IArea>().Insert(newArea);
            var newFolder = DmsServiceProvider.GetDto<IFolder>();
            newFolder.Identifier = int.Parse(Digits(8));
            newFolder.Name = folder;
            newFolder.Area = newArea;
            access.AsDataModelAccess<IFolder>().Insert(newFolder);
            var newRegister = DmsServiceProvider.GetDto<IRegister>();
            newRegister.Identifier = int.Parse(Digits(8));
            newRegister.Name = register;
            newRegister.Folder = newFolder;
            access.AsDataModelAccess<IRegister>().Insert(newRegister);
            return newRegister;
        }

        private void Sql(string statement, params object[] namesAndValues)
        {
            using (var command = new SqlCommand(statement, transaction.SqlConnection, transaction.SqlTransaction))
            {
                for (var i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
                command.ExecuteNonQuery();
            }
        }

        #endregion

        public void Dispose()
        {
            Mask.Cancel();
            transaction.RollbackTransaction();
            transaction.Dispose();
        }
    }
}
