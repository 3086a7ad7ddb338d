/*
 * Runs the program's own SQL (GivenSql) through SqlClient against the DMS database, that is the
 * SQL Server replacement on PostgreSQL with the schema of Database/: client and order CRUD of the
 * data managers, a company saved with its branches in one transaction with savepoints, the id
 * batches with DECLARE / IF / WHILE / EXEC, a consistency refresh (UPDATE ... FROM ... JOIN), the
 * OPENXML bulk save of clients, a document index row read through the ACL join, two data-quality
 * SELECTs and an SQL error. Each test works on rows with values of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DmsDatabase.Tests
{
    public class DmsDatabaseTests
    {
        private static readonly Random Random = new Random();

        /// <summary>The parameters the data managers add: one per mapped column, named without "@".</summary>
        private static object[] DtoParameters(string sql, IDictionary<string, object> values)
        {
            var result = new List<object>();
            foreach (var name in Regex.Matches(sql, @"@(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
            {
                if (name == "NEW_ID" || name == "P0")
                    continue;
                object value;
                result.Add(name);
                result.Add(values.TryGetValue(name, out value) ? value : null);
            }
            return result.ToArray();
        }

        private static string InsertClient(SqlConnection connection, string name, string number)
        {
            var values = new Dictionary<string, object>
            {
                { "MANDANT_BEZ", name }, { "MANDANT_NR", number }, { "SYSINDEXSTATE", 0 }, { "SYSMODIFYUSER", "test" },
                { "SYSTIMESTAMP", DateTime.Now }, { "SYSROWID", DmsDatabase.NewSysRowId() }, { "KZL_UNT_ID", 0 }
            };
            return (string)DmsDatabase.Scalar(connection, GivenSql.ClientInsert, DtoParameters(GivenSql.ClientInsert, values));
        }

        [Fact]
        public void Client_IsInsertedWithGeneratedId_ReadUpdatedAndDeleted()
        {
            using (var connection = DmsDatabase.Open())
            {
                var id = InsertClient(connection, "Müller & Söhne", "4711");
                Assert.Equal(10, id.Length);
                Assert.True((int)DmsDatabase.Scalar(connection, GivenSql.ClientCount) >= 1);

                var read = GivenSql.ClientRead + " WHERE ([MANDANT_ID] = @P0);";
                var client = DmsDatabase.Rows(connection, read, "@P0", id).Single();
                Assert.Equal("Müller & Söhne", client["MANDANT_BEZ"]);
                Assert.Equal(0, client["KZL_UNT_ID"]);
                Assert.Null(client["MANDANT_STR"]);

                client["MANDANT_BEZ"] = "Müller GmbH";
                Assert.Equal(1, DmsDatabase.NonQuery(connection, GivenSql.ClientUpdate, DtoParameters(GivenSql.ClientUpdate, client)));
                Assert.Equal("Müller GmbH", DmsDatabase.Rows(connection, read, "@P0", id).Single()["MANDANT_BEZ"]);

                Assert.Equal(1, DmsDatabase.NonQuery(connection, GivenSql.ClientDelete + " WHERE ([MANDANT_ID] = @P0);", "@P0", id));
                Assert.Empty(DmsDatabase.Rows(connection, read, "@P0", id));
            }
        }

        [Fact]
        public void Order_IsInsertedReadUpdatedAndDeleted()
        {
            using (var connection = DmsDatabase.Open())
            {
                var yearNumber = DmsDatabase.Unique(15);
                var created = new DateTime(2021, 3, 4, 5, 6, 7);
                var values = new Dictionary<string, object>
                {
                    { "AUFTRAG_AJ_NR", yearNumber }, { "AUFTRAG_BEZ", "Jahresabschluss" }, { "AUFTRAG_ANLAGEDATUM", created },
                    { "AUFTRAG_PARTNER_NR", 17 }, { "KZL_UNT_ID", 3 }, { "SYSINDEXSTATE", 0 }, { "SYSTIMESTAMP", DateTime.Now },
                    { "SYSROWID", DmsDatabase.NewSysRowId() }
                };
                Assert.Equal(1, DmsDatabase.NonQuery(connection, GivenSql.OrderInsert, DtoParameters(GivenSql.OrderInsert, values)));

                var read = GivenSql.OrderRead + " WHERE ([AUFTRAG_AJ_NR] = @P0);";
                var order = DmsDatabase.Rows(connection, read, "@P0", yearNumber).Single();
                Assert.Equal(created, order["AUFTRAG_ANLAGEDATUM"]);
                Assert.Equal(17, order["AUFTRAG_PARTNER_NR"]);

                order["AUFTRAG_BEZ"] = "Lohn";
                Assert.Equal(1, DmsDatabase.NonQuery(connection, GivenSql.OrderUpdate, DtoParameters(GivenSql.OrderUpdate, order)));
                Assert.Equal("Lohn", DmsDatabase.Rows(connection, read, "@P0", yearNumber).Single()["AUFTRAG_BEZ"]);

                Assert.Equal(1, DmsDatabase.NonQuery(connection, GivenSql.OrderDelete + " WHERE ([AUFTRAG_AJ_NR] = @P0);", "@P0", yearNumber));
            }
        }

        private static int InsertCompany(SqlConnection connection, SqlTransaction transaction, string name)
        {
            var values = new Dictionary<string, object> { { "KZL_UNT_ID", 0 }, { "KZL_UNT_BEZ", name }, { "SYSINDEXSTATE", 0 }, { "SYSROWID", DmsDatabase.NewSysRowId() } };
            using (var command = DmsDatabase.Command(connection, GivenSql.CompanyInsert, transaction, DtoParameters(GivenSql.CompanyInsert, values)))
                return (int)command.ExecuteScalar();
        }

        private static string InsertBranch(SqlConnection connection, SqlTransaction transaction, int companyId, string name)
        {
            var values = new Dictionary<string, object> { { "KZL_NL_BEZ", name }, { "KZL_UNT_LINK", companyId }, { "SYSINDEXSTATE", 0 }, { "SYSROWID", DmsDatabase.NewSysRowId() } };
            using (var command = DmsDatabase.Command(connection, GivenSql.BranchInsert, transaction, DtoParameters(GivenSql.BranchInsert, values)))
                return (string)command.ExecuteScalar();
        }

        [Fact]
        public void Company_IsSavedWithItsBranches_AndANestedSaveRollsBackToItsSavepoint()
        {
            using (var connection = DmsDatabase.Open())
            {
                int companyId;
                using (var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    companyId = InsertCompany(connection, transaction, "Steuerkanzlei");
                    transaction.Save(Guid.NewGuid().ToString());
                    InsertBranch(connection, transaction, companyId, "Nord");
                    var nested = Guid.NewGuid().ToString();
                    transaction.Save(nested);
                    InsertBranch(connection, transaction, companyId, "Süd");
                    transaction.Rollback(nested);
                    transaction.Commit();
                }

                Assert.Equal(companyId, DmsDatabase.Scalar(connection, "SELECT [KZL_UNT_ID] FROM [dbo].[N_KZL_UNTERNEHMEN] WHERE [KZL_UNT_ID] = @id", "@id", companyId));
                var branches = DmsDatabase.Rows(connection, GivenSql.BranchRead + " WHERE ([KZL_UNT_LINK] = @P0);", "@P0", companyId);
                Assert.Equal("Nord", branches.Single()["KZL_NL_BEZ"]);
                Assert.Equal(10, ((string)branches.Single()["KZL_NL_ID"]).Length);
            }
        }

        [Fact]
        public void Company_RolledBack_LeavesNeitherCompanyNorBranch()
        {
            using (var connection = DmsDatabase.Open())
            {
                int companyId;
                using (var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    companyId = InsertCompany(connection, transaction, "Verworfen");
                    InsertBranch(connection, transaction, companyId, "Ost");
                    transaction.Rollback();
                }

                Assert.Null(DmsDatabase.Scalar(connection, "SELECT [KZL_UNT_ID] FROM [dbo].[N_KZL_UNTERNEHMEN] WHERE [KZL_UNT_ID] = @id", "@id", companyId));
                Assert.Empty(DmsDatabase.Rows(connection, GivenSql.BranchRead + " WHERE ([KZL_UNT_LINK] = @P0);", "@P0", companyId));
            }
        }

        [Fact]
        public void AreaInsert_TakesTheNextFreeIdFromTheProcedure_OrKeepsAGivenOne()
        {
            using (var connection = DmsDatabase.Open())
            {
                Func<int, int> insert = id => (int)DmsDatabase.Scalar(connection, GivenSql.AreaInsert, DtoParameters(GivenSql.AreaInsert, new Dictionary<string, object>
                {
                    { "ARP_BEREICH_ID", id }, { "ARP_BEREICH_BEZ", "Bereich" }, { "SYSINDEXSTATE", 0 }, { "SYSROWID", DmsDatabase.NewSysRowId() }
                }));
                var first = insert(0);
                Assert.Equal(first + 1, insert(0));
                Assert.Equal(first + 100, insert(first + 100));
            }
        }

        [Fact]
        public void ConsistencyRefresh_CopiesTheClientNumberIntoItsOrders()
        {
            using (var connection = DmsDatabase.Open())
            {
                var clientId = InsertClient(connection, "Refresh", "5150");
                var yearNumber = DmsDatabase.Unique(15);
                var order = new Dictionary<string, object> { { "AUFTRAG_AJ_NR", yearNumber }, { "MANDANT_ID", clientId }, { "MANDANT_NR", "0001" }, { "SYSINDEXSTATE", 0 } };
                DmsDatabase.NonQuery(connection, GivenSql.OrderInsert, DtoParameters(GivenSql.OrderInsert, order));

                Assert.Equal(1, DmsDatabase.NonQuery(connection, GivenSql.OrderRefreshClient, "@MANDANT_ID", clientId));
                Assert.Equal("5150", DmsDatabase.Scalar(connection, "SELECT MANDANT_NR FROM N_AUFTRAG WHERE AUFTRAG_AJ_NR = @nr", "@nr", yearNumber));
                Assert.Equal(0, DmsDatabase.NonQuery(connection, GivenSql.OrderRefreshClient, "@MANDANT_ID", clientId));
            }
        }

        private static string ClientsXml(params string[] guidsAndNames)
        {
            var clients = string.Concat(Enumerable.Range(0, guidsAndNames.Length / 2).Select(i => string.Format(
                "<ClientXml><Guid>{0}</Guid><Number>{1}</Number><Name>{2}</Name><PartnerNo>0</PartnerNo><CompanyIdentifier>7</CompanyIdentifier></ClientXml>",
                guidsAndNames[2 * i], 100 + i, guidsAndNames[2 * i + 1])));
            return "<ArrayOfClientXml>" + clients + "</ArrayOfClientXml>";
        }

        [Fact]
        public void SaveClients_InsertsNewClientsFromXml_AndUpdatesKnownOnes()
        {
            using (var connection = DmsDatabase.Open())
            {
                var first = Guid.NewGuid().ToString();
                var second = Guid.NewGuid().ToString();
                const string read = "SELECT MANDANT_ID, MANDANT_BEZ, KZL_UNT_ID, SYSROWID FROM N_MANDANT WHERE MANDANT_GUID IN (@first, @second) ORDER BY MANDANT_BEZ";

                DmsDatabase.NonQuery(connection, GivenSql.SaveClients, "@SYSMODIFYUSER", "transferxml", "@SYSTIMESTAMP", DateTime.Now, "@doc", ClientsXml(first, "Anton", second, "Berta"));
                var clients = DmsDatabase.Rows(connection, read, "@first", first, "@second", second);
                Assert.Equal(new[] { "Anton", "Berta" }, clients.Select(c => c["MANDANT_BEZ"]));
                Assert.All(clients, c => Assert.Equal(10, ((string)c["MANDANT_ID"]).Length));
                Assert.NotEqual(clients[0]["MANDANT_ID"], clients[1]["MANDANT_ID"]);
                Assert.All(clients, c => Assert.Equal(44, ((string)c["SYSROWID"]).Length));
                Assert.Equal(7, clients[0]["KZL_UNT_ID"]);

                DmsDatabase.NonQuery(connection, GivenSql.SaveClients, "@SYSMODIFYUSER", "transferxml", "@SYSTIMESTAMP", DateTime.Now, "@doc", ClientsXml(first, "Anna"));
                var updated = DmsDatabase.Rows(connection, read, "@first", first, "@second", second);
                Assert.Equal(new[] { "Anna", "Berta" }, updated.Select(c => c["MANDANT_BEZ"]));
                Assert.Equal(clients[0]["MANDANT_ID"], updated[0]["MANDANT_ID"]);
            }
        }

        private static int InsertArchiveDocument(SqlConnection connection, string xhdoc, string subject, string uniqueDocId)
        {
            var xxsysid = Random.Next(1000000, int.MaxValue);
            DmsDatabase.NonQuery(connection,
                "INSERT INTO I_ARCHIV (XXSYSID, XHDOC, DOKU_NR, BETREFF, UNIQUE_DOK_ID, SYSINDEXSTATE, SYSROWID) VALUES (@id, @xhdoc, @nr, @subject, @uid, 0, @rowid)",
                "@id", xxsysid, "@xhdoc", xhdoc, "@nr", xxsysid % 100000, "@subject", subject, "@uid", uniqueDocId, "@rowid", DmsDatabase.NewSysRowId());
            return xxsysid;
        }

        [Fact]
        public void DocumentIndexRow_IsReadThroughTheAclJoin_OnlyForTheUsersItIsGrantedTo()
        {
            using (var connection = DmsDatabase.Open())
            {
                var xhdoc = DmsDatabase.Unique(20);
                var granted = InsertArchiveDocument(connection, xhdoc, "Bescheid", Guid.NewGuid().ToString());
                InsertArchiveDocument(connection, xhdoc, "Vertrag", Guid.NewGuid().ToString());
                DmsDatabase.NonQuery(connection, "INSERT INTO I_ARCHIVSysACLUserList (MULTISYSID, MULTIVAL) VALUES (@id, 5)", "@id", granted);

                var columns = DmsDatabase.Rows(connection, GivenSql.DocumentColumns, "@documentTableName", "[dbo].[I_ARCHIV]").Select(r => (string)r["name"]).ToList();
                Assert.Contains("XXSYSID", columns);
                // As DocumentDataModelManager builds it: the columns, the ACL join for the
                // effective users 0 and 5, and the filter's WHERE.
                var select = "SELECT " + string.Join(", ", columns.Select(c => "[" + c + "]")) + " FROM I_ARCHIV"
                    + " as documents INNER JOIN (SELECT DISTINCT MULTISYSID FROM I_ARCHIVSysACLUserList WITH (NOLOCK) WHERE MULTIVAL IN (0,5)) as accessables "
                    + " ON documents.XXSYSID = accessables.MULTISYSID " + " WHERE ([XHDOC] = @P0);";

                var document = DmsDatabase.Rows(connection, select, "@P0", xhdoc).Single();
                Assert.Equal(granted, document["XXSYSID"]);
                Assert.Equal("Bescheid", document["BETREFF"]);
            }
        }

        [Fact]
        public void InvalidCharsCheck_FindsControlCharactersInTheSubject()
        {
            using (var connection = DmsDatabase.Open())
            {
                var broken = InsertArchiveDocument(connection, DmsDatabase.Unique(20), "Rechnung\u0001 März", null);
                var clean = InsertArchiveDocument(connection, DmsDatabase.Unique(20), "Rechnung März", null);

                var found = DmsDatabase.Rows(connection, GivenSql.InvalidCharsArchive("BETREFF") + GivenSql.InvalidCharsWhere("BETREFF"))
                    .Select(r => (int)r["XXSYSID"]).ToList();
                Assert.Contains(broken, found);
                Assert.DoesNotContain(clean, found);
            }
        }

        [Fact]
        public void UniqueDocIdFormatCheck_MatchesTheHexPatternCaseInsensitively()
        {
            using (var connection = DmsDatabase.Open())
            {
                var wrong = InsertArchiveDocument(connection, DmsDatabase.Unique(20), "a", "{" + Guid.NewGuid() + "}");
                var right = InsertArchiveDocument(connection, DmsDatabase.Unique(20), "b", Guid.NewGuid().ToString().ToUpperInvariant());

                var found = DmsDatabase.Rows(connection, GivenSql.UidFormatArchive);
                Assert.Contains(wrong, found.Select(r => (int)r["XXSYSID"]));
                Assert.DoesNotContain(right, found.Select(r => (int)r["XXSYSID"]));
                Assert.Equal(36, ((string)found.First()["NewUid"]).Length);
            }
        }

        [Fact]
        public void SqlError_ArrivesAsSqlException_AndTheConnectionStaysUsable()
        {
            using (var connection = DmsDatabase.Open())
            {
                // As 028's case-file lookup sends it when no client id is given.
                var error = Assert.Throws<SqlException>(() => DmsDatabase.Rows(connection, "SELECT RA_AKTEN_NR, RA_RUBRUM FROM N_AKTE WHERE MANDANT_ID = @clientId AND SYSINDEXSTATE < 65000"));
                Assert.Equal(137, error.Number);
                Assert.Contains("@clientId", error.Message);

                using (var transaction = connection.BeginTransaction())
                {
                    using (var command = DmsDatabase.Command(connection, "SELECT * FROM [dbo].[N_MISSING]", transaction))
                        Assert.Equal(208, Assert.Throws<SqlException>(() => command.ExecuteScalar()).Number);
                    using (var command = DmsDatabase.Command(connection, GivenSql.ClientCount, transaction))
                        Assert.IsType<int>(command.ExecuteScalar());
                    transaction.Commit();
                }
            }
        }
    }
}
