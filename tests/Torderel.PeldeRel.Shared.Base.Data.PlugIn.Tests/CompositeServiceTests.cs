/*
 * The composite services on the DMS database: a company written with its branches in one
 * transaction, the savepoints and rollbacks of nested writes on the thread's shared connection, and
 * the refusals of the filing plan (an area or folder that is not empty, a folder or register
 * without its parent).
 */
using System;
using System.Data;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Xunit;

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn.Tests
{
    /// <summary>
    /// This class is not a RolledBackTest. Each test opens its own handlers and transactions, and
    /// rows that are committed or written outside a transaction are deleted by the test itself.
    /// </summary>
    public class CompositeServiceTests
    {
        /// <summary>
        /// Builds an unsaved company with one branch per given number, each named after its number,
        /// for example "Niederlassung N1". Insert on the company writes the branches too.
        /// </summary>
        private static ICompany NewCompany(string name, params string[] branchNumbers)
        {
            var company = DmsServiceProvider.GetDto<ICompany>();
            company.Name = name;
            company.Branches = branchNumbers.Select(number =>
            {
                var branch = DmsServiceProvider.GetDto<IBranch>();
                branch.Number = number;
                branch.Name = "Niederlassung " + number;
                return branch;
            }).ToList();
            return company;
        }

        private static IConnectionHandler Connection()
        {
            return DataLayer.Service<IDmsDataModelConnectionManager>().GetConnectionHandler();
        }

        [Fact]
        public void Company_IsSavedWithItsBranches_WhichTakeItsGeneratedId()
        {
            // The handler is disposed without a commit. RolledBackTest uses the same pattern to
            // discard a test's writes.
            using (var rolledBack = Connection())
            {
                rolledBack.BeginTransaction();
                var company = NewCompany(DataLayer.Unique(20), "N1", "N2");
                // Insert assigns the company its generated integer id. The branches are linked to
                // that id, as the read by company id shows.
                DataLayer.Access<ICompany>().Insert(company);

                var branches = DataLayer.Access<IBranch>().Read(b => b.Company.Identifier == company.Identifier).ToList();
                Assert.Equal(new[] { "N1", "N2" }, branches.Select(b => b.Number).OrderBy(n => n));
                // Branch ids are ten-character strings, while the company id is a positive
                // integer.
                Assert.All(branches, b => Assert.Equal(10, b.Identifier.Length));
                Assert.True(company.Identifier > 0);
            }
        }

        [Fact]
        public void NestedWrites_ShareTheThreadsConnection_AndAFailedOneRollsBackToItsSavepointOnly()
        {
            var kept = DataLayer.Unique(20);
            // The second branch number is meant to overflow its column, so inserting this company
            // fails after its first branch.
            var failed = NewCompany(DataLayer.Unique(20), "F1", "F2-TOO-LONG-NUMBER");
            System.Data.SqlClient.SqlConnection connection;
            using (var outer = Connection())
            {
                // Keeps the connection so its state can be checked after the outer handler is
                // disposed.
                connection = outer.SqlConnection;
                outer.BeginTransaction();
                DataLayer.Access<ICompany>().Insert(NewCompany(kept, "K1"));
                using (var inner = Connection())
                    Assert.Same(connection, inner.SqlConnection);
                Assert.Equal(ConnectionState.Open, connection.State);

                // The second branch's number is too long: the company service's own savepoint is
                // rolled back, the outer transaction goes on.
                Assert.Throws<DmsDataAccessException>(() => DataLayer.Access<ICompany>().Insert(failed));
                // The commit succeeds after the failed nested insert, so the outer transaction
                // outlived that failure and still holds the company "kept".
                outer.CommitTransaction();
            }
            // With the last handler of the thread disposed, the shared connection is closed.
            Assert.Equal(ConnectionState.Closed, connection.State);

            var companies = DataLayer.Access<ICompany>();
            var keptCompany = companies.ReadSingle(c => c.Name == kept);
            Assert.NotNull(keptCompany);
            // The failed company is gone, and so is its branch F1, although F1 itself was valid.
            // Both were undone with the company service's savepoint.
            Assert.Null(companies.ReadSingle(c => c.Name == failed.Name));
            Assert.Empty(DataLayer.Access<IBranch>().Read(b => b.Company.Identifier == failed.Identifier));
            // The committed rows stay in the database, so they are deleted here: branches first,
            // since they point to the company through KZL_UNT_LINK.
            DataLayer.Sql("DELETE FROM N_KZL_NL WHERE KZL_UNT_LINK = @id; DELETE FROM N_KZL_UNTERNEHMEN WHERE KZL_UNT_ID = @id", "@id", keptCompany.Identifier);
        }

        [Fact]
        public void AHandlerThatCommitted_LeavesTheNextTransactionOfItsThreadAlone_WhenDisposed()
        {
            var name = DataLayer.Unique(20);
            // This outer handler keeps the thread's connection open across the handlers below.
            using (Connection())
            {
                var first = Connection();
                first.BeginTransaction();
                first.CommitTransaction();
                using (var second = Connection())
                {
                    second.BeginTransaction();
                    DataLayer.Access<ICompany>().Insert(NewCompany(name));
                    // Disposing a handler whose own transaction was already committed must not end
                    // the transaction the second handler began. The read on the next line still
                    // sees the uncommitted insert.
                    first.Dispose();
                    Assert.NotNull(DataLayer.Access<ICompany>().ReadSingle(c => c.Name == name));
                    // Rolls the second transaction back, so the test leaves no row behind.
                    second.RollbackTransaction();
                }
            }
        }

        [Fact]
        public void OuterRollback_DiscardsTheCompanyAndItsBranches()
        {
            var name = DataLayer.Unique(20);
            var company = NewCompany(name, "R1");
            using (var outer = Connection())
            {
                outer.BeginTransaction();
                DataLayer.Access<ICompany>().Insert(company);
                Assert.NotNull(DataLayer.Access<ICompany>().ReadSingle(c => c.Name == name));
                // The rollback must also discard branch R1, which the company insert wrote in the
                // same transaction.
                outer.RollbackTransaction();
            }
            Assert.Null(DataLayer.Access<ICompany>().ReadSingle(c => c.Name == name));
            // company.Identifier still holds the id that Insert assigned, so this query looks for
            // branches of exactly the discarded company.
            Assert.Empty(DataLayer.Access<IBranch>().Read(b => b.Company.Identifier == company.Identifier));
        }

        [Fact]
        public void FilingPlan_RefusesChildrenWithoutParent_AndDeletingParentsThatAreNotEmpty()
        {
            // These writes run outside any transaction, so the test deletes every row it creates
            // at the end.
            var areas = DataLayer.Access<IArea>();
            var folders = DataLayer.Access<IFolder>();
            var registers = DataLayer.Access<IRegister>();
            var area = DmsServiceProvider.GetDto<IArea>();
            area.Description = DataLayer.Unique(20);
            areas.Insert(area);

            var orphan = DmsServiceProvider.GetDto<IFolder>();
            orphan.Name = DataLayer.Unique(20);
            // A folder with no area set is refused.
            Assert.Throws<DmsDataAccessException>(() => folders.Insert(orphan));
            // An area id that no row carries is refused as well.
            orphan.Area.Identifier = int.MaxValue;
            Assert.Throws<DmsDataAccessException>(() => folders.Insert(orphan));
            // Neither refused insert left a folder behind.
            Assert.Empty(folders.Read(f => f.Name == orphan.Name));

            var folder = DmsServiceProvider.GetDto<IFolder>();
            folder.Name = DataLayer.Unique(20);
            folder.Area = area;
            folders.Insert(folder);
            // A folder read by its area id comes with the area's description filled in.
            Assert.Equal(area.Description, folders.ReadSingle(f => f.Area.Identifier == area.Identifier).Area.Description);

            var register = DmsServiceProvider.GetDto<IRegister>();
            register.Name = DataLayer.Unique(20);
            // A register without a folder is refused.
            Assert.Throws<DmsDataAccessException>(() => registers.Insert(register));
            register.Folder = folder;
            registers.Insert(register);

            // Deleting the area or the folder while it still has a child throws instead of
            // removing rows.
            Assert.Throws<DmsDataAccessException>(() => areas.Delete(a => a.Identifier == area.Identifier));
            Assert.Throws<DmsDataAccessException>(() => folders.Delete(f => f.Identifier == folder.Identifier));
            // Deleting bottom-up (register, folder, area) succeeds, and each Delete returns the
            // number of rows removed.
            Assert.Equal(1, registers.Delete(r => r.Identifier == register.Identifier));
            Assert.Equal(1, folders.Delete(f => f.Identifier == folder.Identifier));
            Assert.Equal(1, areas.Delete(a => a.Identifier == area.Identifier));
            // Deleting what is already gone returns 0 and does not throw.
            Assert.Equal(0, folders.Delete(f => f.Identifier == folder.Identifier));
            Assert.Equal(0, areas.Delete(a => a.Identifier == area.Identifier));
        }
    }
}
