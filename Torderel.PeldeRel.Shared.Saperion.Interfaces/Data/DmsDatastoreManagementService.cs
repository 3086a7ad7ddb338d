/*
 * The archive datastore's number service (IDmsDatastoreManagementService), found through
 * DmsServiceProvider. The next free archive numbers of a table follow the highest number that the
 * table holds (DOKU_NR in I_ARCHIV and I_KAMMER, BELEG_NR in I_BELEG) and the highest number
 * already handed out by this process, so two calls never give the same number. The table is read
 * over the DMS database connection of the data-model connection manager.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    [DmsService(typeof(IDmsDatastoreManagementService))]
    public sealed class DmsDatastoreManagementService : IDmsDatastoreManagementService
    {
        private readonly Dictionary<string, int> lastNumbers = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public bool GetArchiveNumbers(string archive, int count, out IReadOnlyCollection<string> numbers)
        {
            numbers = null;
            string column = NumberColumn(archive);
            var connectionManager = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>();
            if (column == null || count < 1 || connectionManager == null)
                return false;

            lock (lastNumbers)
            {
                var handler = connectionManager.GetConnectionHandler();
                int highest;
                using (var command = new SqlCommand("SELECT ISNULL(MAX(" + column + "), 0) FROM " + archive, handler.SqlConnection, handler.SqlTransaction))
                    highest = Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                int last;
                if (lastNumbers.TryGetValue(archive, out last))
                    highest = Math.Max(highest, last);
                numbers = Enumerable.Range(highest + 1, count).Select(number => number.ToString(CultureInfo.InvariantCulture)).ToList();
                lastNumbers[archive] = highest + count;
            }
            return true;
        }

        private static string NumberColumn(string archive)
        {
            switch (archive)
            {
                case "I_ARCHIV":
                case "I_KAMMER":
                    return "DOKU_NR";
                case "I_BELEG":
                    return "BELEG_NR";
                default:
                    return null;
            }
        }
    }
}
