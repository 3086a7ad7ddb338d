/*
 * The comfort assignments for the tax offices' mask (see IAssignmentDataAccess): the live orders
 * (N_AUFTRAG) of a client, of one year of assessment if given, or of a company of the office, read
 * on the data layer's connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
    [Service(typeof(IAssignmentDataAccess))]
    public sealed class AssignmentDataAccess : IAssignmentDataAccess
    {
        private const string Columns = "SELECT [AUFTRAG_AJ_NR], [AUFTRAG_BEZ], [AUFTRAG_VJ] FROM [dbo].[N_AUFTRAG] WHERE [SYSINDEXSTATE] < @state AND ";

        private readonly IDmsDataModelConnectionManager connectionManager;

        [InjectionConstructor]
        public AssignmentDataAccess([ServiceDependency] IDmsDataModelConnectionManager connectionManager)
        {
            this.connectionManager = connectionManager;
        }

        public IList<IComfortAssignment> GetComfortAssignmentsForClient(string clientNumber, string yearOfAssessment)
        {
            // A null year matches every year of assessment; otherwise only that year matches. Rows
            // are sorted by the first selected column.
            return Read(Columns + "[MANDANT_NR] = @number AND (@year IS NULL OR [AUFTRAG_VJ] = @year) ORDER BY 1", clientNumber, yearOfAssessment);
        }

        public IList<IComfortAssignment> GetCompanyAssignments(string companyNumber)
        {
            // Read is passed a null year, so "@year IS NULL" holds and the condition depends on
            // the company number only; both queries share the same three parameters.
            return Read(Columns + "[KZL_UNT_NR] = @number AND @year IS NULL ORDER BY 1", companyNumber, null);
        }

        private IList<IComfortAssignment> Read(string sql, string number, string year)
        {
            var result = new List<IComfortAssignment>();
            // The command runs on the handler's connection and transaction, and disposing the
            // handler ends the use of both.
            using (IConnectionHandler handler = connectionManager.GetConnectionHandler())
            using (var command = new SqlCommand(sql, handler.SqlConnection, handler.SqlTransaction))
            {
                command.Parameters.AddWithValue("@state", (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                // A null number is sent as DBNull.
                command.Parameters.AddWithValue("@number", (object)number ?? DBNull.Value);
                // The explicit VarChar(4) type gives the parameter a type even when its value is
                // DBNull.
                command.Parameters.Add("@year", System.Data.SqlDbType.VarChar, 4).Value = (object)year ?? DBNull.Value;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(new ComfortAssignment { YearOfAssignmentAndNumber = Text(reader, 0), Name = Text(reader, 1), YearOfAssessment = Text(reader, 2) });
                }
            }
            // Empty when no row matches.
            return result;
        }

        private static string Text(SqlDataReader row, int column)
        {
            // A database NULL becomes null; other values are turned into text by Convert.ToString,
            // whatever the column type.
            return row.IsDBNull(column) ? null : Convert.ToString(row.GetValue(column));
        }
    }
}
