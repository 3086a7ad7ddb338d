/*
 * The data layer's jobs on the DMS database (the SQL Server replacement): records written and read
 * through the data model accesses with their generated ids and related records, the id batches of
 * the filing plan, a consistency refresh (UPDATE ... FROM ... JOIN), the OPENXML bulk save of
 * clients, the document index tables read through their access lists, and an SQL error. Each test
 * works on rows with values of its own.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Xunit;

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn.Tests
{
    public class DataAccessTests : RolledBackTest
    {
        [Fact]
        public void Client_IsInsertedWithAGeneratedId_ReadWithItsRelatedRecords_UpdatedAndDeleted()
        {
            var clients = DataLayer.Access<IClient>();
            var client = DataLayer.NewClient("Müller & Söhne");
            // Only the company reference's id and name are set. The read below must return both
            // with the client.
            client.Company.Identifier = 3;
            client.Company.Name = "Kanzlei Süd";
            client.PartnerNo = 17;
            clients.Insert(client);
            // Insert writes the generated ten-character id back into the object it was given.
            Assert.Equal(10, client.Identifier.Length);

            var read = clients.ReadSingle(c => c.Identifier == client.Identifier);
            Assert.Equal("Müller & Söhne", read.Name);
            Assert.Equal(17, read.PartnerNo);
            Assert.Equal(3, read.Company.Identifier);
            Assert.Equal("Kanzlei Süd", read.Company.Name);
            // Street was never set and reads back as null, not as an empty string.
            Assert.Null(read.Street);
            // SysRowId is filled on the object at insert and matches the stored row.
            Assert.Equal(client.SysRowId, read.SysRowId);

            read.Name = "Müller GmbH";
            // Save on a record that already exists updates it; the re-read confirms the new name.
            clients.Save(read);
            Assert.Equal("Müller GmbH", clients.ReadSingle(c => c.Identifier == client.Identifier).Name);

            // Delete returns the count of removed rows, and ReadSingle returns null when no row
            // matches.
            Assert.Equal(1, clients.Delete(c => c.Identifier == client.Identifier));
            Assert.Null(clients.ReadSingle(c => c.Identifier == client.Identifier));
        }

        [Fact]
        public void Order_IsWrittenWithItsClient_AndReadByTheClientsId()
        {
            var client = DataLayer.NewClient("Auftraggeber");
            DataLayer.Access<IClient>().Insert(client);
            var orders = DataLayer.Access<IOrder>();
            var order = DmsServiceProvider.GetDto<IOrder>();
            order.YearNumber = DataLayer.Unique(15);
            order.Name = "Jahresabschluss";
            order.CreationDate = new DateTime(2021, 3, 4, 5, 6, 7);
            order.Client = client;
            // The order carries a reference to the client inserted above; the query on the next
            // read goes through that reference's id.
            orders.Insert(order);

            var read = orders.ReadSingle(o => o.Client.Identifier == client.Identifier);
            Assert.Equal(order.YearNumber, read.YearNumber);
            // The creation date comes back to the second.
            Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), read.CreationDate);
            Assert.Equal(client.Number, read.Client.Number);

            read.Name = "Lohn";
            // Update changes the existing order, found afterwards by its unique year number.
            orders.Update(read);
            Assert.Equal("Lohn", orders.ReadSingle(o => o.YearNumber == order.YearNumber).Name);
            Assert.Equal(1, orders.Delete(o => o.YearNumber == order.YearNumber));
        }

        [Fact]
        public void ReadMultiple_AppliesEveryFilterAddedToIt()
        {
            var name = DataLayer.Unique(20);
            var second = DataLayer.NewClient(name);
            // Two clients share the name and differ by number, so the name filter alone matches
            // both.
            DataLayer.Access<IClient>().Insert(DataLayer.NewClient(name));
            DataLayer.Access<IClient>().Insert(second);

            // Both Where calls must take effect: the name alone matches two rows, and the number
            // narrows them to the second client. ResultSet runs the query.
            var read = DataLayer.Access<IClient>().ReadMultiple().Where(c => c.Name == name).Where(c => c.Number == second.Number).ResultSet;
            Assert.Equal(new[] { second.Identifier }, read.Select(c => c.Identifier));
        }

        [Fact]
        public void AreaInsert_TakesTheNextFreeIdFromTheProcedure_OrKeepsAGivenOne()
        {
            var areas = DataLayer.Access<IArea>();
            // Inserts an area with the given id. An id of 0 lets Insert take the next free id, and
            // any other id is kept.
            Func<int, IArea> insert = id =>
            {
                var area = DmsServiceProvider.GetDto<IArea>();
                area.Identifier = id;
                area.Description = "Bereich";
                areas.Insert(area);
                return area;
            };
            var first = insert(0).Identifier;
            // Two inserts with 0 in a row get consecutive ids. For example, if the first gets 41,
            // the second gets 42.
            Assert.Equal(first + 1, insert(0).Identifier);
            // first + 100 is taken to be still free; in the example above the area would be stored
            // with 141.
            var given = first + 100;
            Assert.Equal(given, insert(given).Identifier);
            Assert.Equal("Bereich", areas.ReadSingle(a => a.Identifier == given).Description);
        }

        [Fact]
        public void ConsistencyRefresh_CopiesTheClientNumberIntoItsOrders()
        {
            var client = DataLayer.NewClient("Refresh");
            DataLayer.Access<IClient>().Insert(client);
            var order = DmsServiceProvider.GetDto<IOrder>();
            order.YearNumber = DataLayer.Unique(15);
            order.Client = client;
            DataLayer.Access<IOrder>().Insert(order);
            // The client's number changes after the order was written with the old one.
            client.Number = DataLayer.Unique(10);
            DataLayer.Access<IClient>().Update(client);

            // The refresh copies the client's current number into its orders; the assertion reads
            // the order's copy through Client.Number.
            DataLayer.Service<IOrderDataConsistencyManager>().RefreshRedundantRelationClient(client.Identifier);

            Assert.Equal(client.Number, DataLayer.Access<IOrder>().ReadSingle(o => o.YearNumber == order.YearNumber).Client.Number);
        }

        /// <summary>
        /// Takes guid/name pairs. The i-th client gets number 100 + i, partner 0 and company 7. For
        /// example (g1, "Anton", g2, "Berta") gives numbers 100 and 101. A trailing unpaired value
        /// is dropped, because the count is Length / 2.
        /// </summary>
        private static string ClientsXml(params string[] guidsAndNames)
        {
            return "<ArrayOfClientXml>" + string.Concat(Enumerable.Range(0, guidsAndNames.Length / 2).Select(i => string.Format(
                "<ClientXml><Guid>{0}</Guid><Number>{1}</Number><Name>{2}</Name><PartnerNo>0</PartnerNo><CompanyIdentifier>7</CompanyIdentifier></ClientXml>",
                guidsAndNames[2 * i], 100 + i, guidsAndNames[2 * i + 1]))) + "</ArrayOfClientXml>";
        }

        [Fact]
        public void SaveClients_InsertsNewClientsFromXml_AndUpdatesKnownOnes()
        {
            var first = Guid.NewGuid().ToString();
            var second = Guid.NewGuid().ToString();
            var clients = DataLayer.Access<IClient>();
            var consistency = DataLayer.Service<IClientDataConsistencyManager>();

            // Both guids are new, so both clients are inserted. They get generated ten-character
            // ids and company 7 from the XML.
            consistency.SaveClients(ClientsXml(first, "Anton", second, "Berta"), "transferxml");
            var anton = clients.ReadSingle(c => c.Guid == first);
            Assert.Equal("Anton", anton.Name);
            Assert.Equal("Berta", clients.ReadSingle(c => c.Guid == second).Name);
            Assert.Equal(10, anton.Identifier.Length);
            Assert.Equal(7, anton.Company.Identifier);

            // The guid is already stored, so the row is updated: the name changes and the
            // identifier stays the same.
            consistency.SaveClients(ClientsXml(first, "Anna"), "transferxml");
            var anna = clients.ReadSingle(c => c.Guid == first);
            Assert.Equal("Anna", anna.Name);
            Assert.Equal(anton.Identifier, anna.Identifier);
        }

        private static int InsertIndexRow(string table, string xhdoc, int grantedTo)
        {
            // The id is the clock's ticks modulo 10^9 plus 0 to 999, at most 1,000,000,998, so it
            // fits in an int.
            var id = (int)(DateTime.Now.Ticks % 1000000000) + new Random().Next(1000);
            DataLayer.Sql("INSERT INTO " + table + " (XXSYSID, XHDOC, UNIQUE_DOK_ID, SYSINDEXSTATE, SYSROWID) VALUES (@id, @xhdoc, @uid, 0, @rowid)",
                "@id", id, "@xhdoc", xhdoc, "@uid", Guid.NewGuid().ToString(), "@rowid", DataLayer.Unique(32));
            // The access list sits in a table named after the index table plus "SysACLUserList",
            // for example I_ARCHIVSysACLUserList. Its MULTISYSID points to the index row and
            // MULTIVAL holds the user number given.
            DataLayer.Sql("INSERT INTO " + table + "SysACLUserList (MULTISYSID, MULTIVAL) VALUES (@id, @user)", "@id", id, "@user", grantedTo);
            return id;
        }

        [Fact]
        public void DocumentIndexRows_AreReadThroughTheAccessList_OfTheirContextsTable()
        {
            var xhdoc = DataLayer.Unique(20);
            var forEveryone = InsertIndexRow("I_ARCHIV", xhdoc, 0);
            // A second row with the same XHDOC but access list entry 5; the read below must return
            // only the row with entry 0.
            InsertIndexRow("I_ARCHIV", xhdoc, 5);

            // SysIndexState < 65000 admits both rows, since both were inserted with state 0.
            // ReadSingle returns the row granted to 0, marked read-only.
            var document = DataLayer.Access<IDmsDocument>(ContextInfo.ArchiveDefaultContext).ReadSingle(d => d.XhDoc == xhdoc && d.SysIndexState < 65000);
            Assert.Equal(forEveryone, document.XxSysId);
            Assert.True(document.ReadOnly);

            // The association context reads I_KAMMER, not the records' I_BELEG.
            var chamber = DataLayer.Unique(20);
            var inChamber = InsertIndexRow("I_KAMMER", chamber, 0);
            Assert.Equal(inChamber, DataLayer.Access<IDmsDocument>(ContextInfo.AssociationDefaultContext).ReadSingle(d => d.XhDoc == chamber).XxSysId);
            // The record context reads another table, so the row in I_KAMMER is not found there.
            Assert.Null(DataLayer.Access<IDmsDocument>(ContextInfo.RecordDefaultContext).ReadSingle(d => d.XhDoc == chamber));
        }

        [Fact]
        public void SqlError_ArrivesAsSqlException_AndTheConnectionStaysUsable()
        {
            var clients = DataLayer.Access<IClient>();
            var client = DataLayer.NewClient("Zu lang");
            // Sixteen characters are taken as too long for the number column, so the insert fails
            // in SQL Server.
            client.Number = "ABCDEFGHIJKLMNOP";

            var error = Assert.Throws<DmsDataAccessException>(() => clients.Insert(client));
            // The data layer wraps the SqlException in a DmsDataAccessException.
            Assert.IsType<SqlException>(error.InnerException);
            // The next query on the same connection still runs and finds no row, so the failed
            // insert wrote nothing.
            Assert.Empty(clients.Read(c => c.Guid == client.Guid));
        }
    }
}
