/*
 * A test in a transaction of the data layer's connection handler, begun before the test and rolled
 * back after it: what the test and the program write on the test's thread stays out of the
 * database, and the documents it archived are deleted. The master-data system of the installation
 * is EO comfort with the tax consultants' scheme, whatever other runs left in the database. Dialog
 * actions of the test that found no dialog are dropped.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    public abstract class RolledBackTest : IDisposable
    {
        private readonly IConnectionHandler handler = AppComponents.Service<IDmsDataModelConnectionManager>().GetConnectionHandler();

        protected RolledBackTest()
        {
            handler.BeginTransaction();
            AppComponents.Sql("UPDATE SYS_TORDEREL SET STAMMDATEN = '2', SCHEME = '01_STB', GUID_ID_ABGLEICH = 1");
        }

        public void Dispose()
        {
            Ui.Forget();
            Archive.Clear();
            handler.Dispose();
        }
    }
}
