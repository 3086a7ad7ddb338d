/*
 * Runs the data-quality plug-ins' SQL (GivenSql) through SqlClient against the DMS database, that is
 * the SQL Server replacement on PostgreSQL with the schema of Database/: the SELECTs of two
 * data-quality checks on index rows the tests insert. Each test works on rows of its own.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace DmsDatabase.Tests
{
    public class DmsDatabaseTests
    {
        private static readonly Random Random = new Random();

        private static int InsertArchiveDocument(SqlConnection connection, string xhdoc, string subject, string uniqueDocId)
        {
            var xxsysid = Random.Next(1000000, int.MaxValue);
            DmsDatabase.NonQuery(connection,
                "INSERT INTO I_ARCHIV (XXSYSID, XHDOC, DOKU_NR, BETREFF, UNIQUE_DOK_ID, SYSINDEXSTATE, SYSROWID) VALUES (@id, @xhdoc, @nr, @subject, @uid, 0, @rowid)",
                "@id", xxsysid, "@xhdoc", xhdoc, "@nr", xxsysid % 100000, "@subject", subject, "@uid", uniqueDocId, "@rowid", DmsDatabase.NewSysRowId());
            return xxsysid;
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
    }
}
