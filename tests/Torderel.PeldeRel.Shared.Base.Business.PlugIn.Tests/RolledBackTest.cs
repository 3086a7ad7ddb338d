/*
 * A test in a transaction of the data layer's connection handler, begun before the test and rolled
 * back after it. The data layer shares one connection and one transaction among all handlers of a
 * thread, so what the test writes through the layers runs in it, and no row stays in the database.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Business.PlugIn.Tests
{
    public abstract class RolledBackTest : IDisposable
    {
        private readonly IConnectionHandler handler = BusinessLayer.Service<IDmsDataModelConnectionManager>().GetConnectionHandler();

        protected RolledBackTest()
        {
            handler.BeginTransaction();
        }

        public void Dispose()
        {
            handler.Dispose();
        }
    }
}
