/*
 * The data layer as the program joins it: the shell's workplace loads 021, whose services become
 * services of the root work item, once for all tests of the assembly. New DTOs come from the
 * service provider; Sql runs setup statements that the program itself never sends (index rows of
 * the archive, access lists) on the connection of the data layer's connection manager.
 */
using System;
using System.Data.SqlClient;
using Torderel.Arbeitsplatz.Shell;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.WorkItemModel;

// The shared layers are driven from one thread at a time, as the workplace drives them.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn.Tests
{
    internal static class DataLayer
    {
        private static readonly Lazy<Workplace> Started = new Lazy<Workplace>(() => Workplace.Start(new[] { typeof(DmsDataModelAccessService).Assembly }));

        public static WorkItem RootWorkItem => Started.Value.RootWorkItem;

        public static IDmsDataModelAccess<TDto> Access<TDto>(System.Collections.Generic.IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            return RootWorkItem.Services.Get<IDmsDataModelAccessService>().AsDataModelAccess<TDto>(contextInfos);
        }

        public static TService Service<TService>()
        {
            return RootWorkItem.Services.Get<TService>();
        }

        public static object Sql(string statement, params object[] namesAndValues)
        {
            using (var handler = Service<IDmsDataModelConnectionManager>().GetConnectionHandler())
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                for (var i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                return command.ExecuteScalar();
            }
        }

        /// <summary>A value no other test run uses, at most the given length.</summary>
        public static string Unique(int length)
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant().Substring(0, length);
        }

        public static IClient NewClient(string name)
        {
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Name = name;
            client.Number = Unique(10);
            client.Guid = Guid.NewGuid().ToString();
            client.SysModifyUser = "test";
            return client;
        }
    }
}
