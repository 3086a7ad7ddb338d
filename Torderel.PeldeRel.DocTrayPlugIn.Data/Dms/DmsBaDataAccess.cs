/*
 * The booking assistant's data of the company mask in the DMS database (see IDmsBaDataAccess): the
 * account assignment (N_BA_KONTIERUNG) of the company's business partner that an invoice seller's
 * tax number or VAT id names, read on the data layer's connection, so that it is read in the
 * transaction the thread has open. A blank tax number or VAT id names nothing; a row found by its
 * VAT id goes before one found by its tax number. A record is live while its SYSINDEXSTATE is
 * below the first state of the archive's jobs (65000).
 */
using System;
using System.Data.SqlClient;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    [Service(typeof(IDmsBaDataAccess))]
    public sealed class DmsBaDataAccess : IDmsBaDataAccess
    {
        private readonly IDmsDataModelConnectionManager connectionManager;

        [InjectionConstructor]
        public DmsBaDataAccess([ServiceDependency] IDmsDataModelConnectionManager connectionManager)
        {
            this.connectionManager = connectionManager;
        }

        public IOcrAccountingInfo ReadAccountForTaxInformation(string taxNumber, string vatId, string companyNumber)
        {
            using (IConnectionHandler handler = connectionManager.GetConnectionHandler())
            using (var command = new SqlCommand(@"SELECT [BA_KONTO], [BA_SACHKONTO], [BA_KOST1], [BA_KOST2] FROM [dbo].[N_BA_KONTIERUNG]
                    WHERE [SYSINDEXSTATE] < @state AND [BA_MANDANT_NR] = @company
                    AND (([BA_USTID] = @vatId AND @vatId <> '') OR ([BA_STEUERNR] = @taxNumber AND @taxNumber <> ''))
                    ORDER BY CASE WHEN [BA_USTID] = @vatId THEN 0 ELSE 1 END", handler.SqlConnection, handler.SqlTransaction))
            {
                command.Parameters.AddWithValue("@state", (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                command.Parameters.AddWithValue("@company", (object)companyNumber ?? DBNull.Value);
                command.Parameters.AddWithValue("@vatId", (vatId ?? string.Empty).Trim());
                command.Parameters.AddWithValue("@taxNumber", (taxNumber ?? string.Empty).Trim());
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new OcrAccountingInfo { Account = DmsDataAccess.Text(reader, 0), ImpersonalAccount = DmsDataAccess.Text(reader, 1), CostCenter = DmsDataAccess.Text(reader, 2), CostUnit = DmsDataAccess.Text(reader, 3) };
                }
            }
        }
    }
}
