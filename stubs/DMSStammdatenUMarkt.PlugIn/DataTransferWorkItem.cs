/*
 * Stand-in for the company master-data transfer's work item (see IDataTransferWorkItem): with
 * GeschaeftspartnerEnabled it takes the business partner of the options (by its Guid) of the
 * company (by its Guid) from the master-data system into the DMS database's business partners
 * (N_DEBKRED) under the company's number: the partner of that number is updated, else added with
 * the next free id. A partner that the master-data system does not have for the company is an
 * Error. The rows are written on the DMS data layer's connection of the thread.
 */
using System;
using System.Data.SqlClient;
using DMSStammdatenUMarkt.Interface;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Sdd.DataProvider;

namespace DMSStammdatenUMarkt.PlugIn
{
    [WorkItem(typeof(IDataTransferWorkItem))]
    public sealed class DataTransferWorkItem : WorkItem, IDataTransferWorkItem
    {
        private const string Category = "DMSStammdatenUMarkt.PlugIn";

        public DataTransferResult RunDataTransfer(DataTransferOptions options)
        {
            if (!options.GeschaeftspartnerEnabled)
                return new DataTransferResult { ResultCode = ResultCode.Ok };
            Guid partnerGuid;
            Geschaeftspartner partner = Guid.TryParse(options.GeschaeftspartnerGuid, out partnerGuid) ? new BusinessPartnerDataProvider().GetBusinessPartnerByGuid(partnerGuid) : null;
            if (partner == null || partner.CompanyGuid != options.MandantGuid)
            {
                Tracer.Error(Category, "Geschäftspartner {0} des Unternehmens {1} nicht gefunden", options.GeschaeftspartnerGuid, options.MandantGuid);
                return new DataTransferResult { ResultCode = ResultCode.Error };
            }
            using (IConnectionHandler handler = Services.Get<IDmsDataModelConnectionManager>(true).GetConnectionHandler())
            {
                object[] values = { "@company", options.MandantNr.ToString(), "@number", partner.Number, "@name", partner.Name, "@location", partner.Location,
                                    "@zip", partner.Zip, "@street", partner.Street, "@type", partner.Type, "@time", DateTime.Now, "@user", Environment.UserName };
                if (Execute(handler, @"UPDATE [dbo].[N_DEBKRED] SET [DEBKRED_BEZ] = @name, [DEBKRED_ORT] = @location, [DEBKRED_PLZ] = @zip, [DEBKRED_STR] = @street,
                        [DEBKRED_SATZART] = @type, [SYSTIMESTAMP] = @time, [SYSMODIFYUSER] = @user, [SYSINDEXSTATE] = 0
                        WHERE [DEBKRED_MANDANTNR] = @company AND [DEBKRED_NR] = @number", values) == 0)
                    Execute(handler, @"INSERT INTO [dbo].[N_DEBKRED] ([DEBKRED_ID], [DEBKRED_NR], [DEBKRED_BEZ], [DEBKRED_MANDANTNR], [DEBKRED_ORT], [DEBKRED_PLZ],
                        [DEBKRED_STR], [DEBKRED_SATZART], [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE])
                        SELECT COALESCE(MAX([DEBKRED_ID]), 0) + 1, @number, @name, @company, @location, @zip, @street, @type, @time, @user, 0 FROM [dbo].[N_DEBKRED]", values);
            }
            Tracer.Information(Category, "Geschäftspartner {0} {1} des Unternehmens {2} übernommen", partner.Number, partner.Name, options.MandantNr);
            return new DataTransferResult { ResultCode = ResultCode.Ok };
        }

        private static int Execute(IConnectionHandler handler, string statement, object[] namesAndValues)
        {
            using (var command = new SqlCommand(statement, handler.SqlConnection, handler.SqlTransaction))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value);
                return command.ExecuteNonQuery();
            }
        }
    }
}
