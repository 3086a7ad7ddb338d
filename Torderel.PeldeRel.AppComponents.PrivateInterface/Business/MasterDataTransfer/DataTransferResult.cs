/*
 * The result of a whole master-data transfer run: whether the run was allowed, the result of the
 * GUID assignment and of each area (companies and structures, clients, senders/recipients and mail
 * types (PFB), orders, case files), and the path of the run's protocol. Its code is the worst of
 * its own and the areas' codes.
 */
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class DataTransferResult : TransferResult
    {
        private ResultCode ownResultCode;

        public TransferResult TransferAllowedResult { get; set; } = new TransferResult();

        public TransferResult GuidIdAssignmentResult { get; set; } = new TransferResult();

        public TransferResult CompanyAndStructuresResult { get; set; } = new TransferResult();

        public TransferResult ClientResult { get; set; } = new TransferResult();

        public TransferResult PfbResult { get; set; } = new TransferResult();

        public TransferResult OrderResult { get; set; } = new TransferResult();

        public TransferResult CaseFileResult { get; set; } = new TransferResult();

        public string ReportPath { get; set; }

        public override ResultCode ResultCode
        {
            get
            {
                return new[] { ownResultCode, TransferAllowedResult?.ResultCode, GuidIdAssignmentResult?.ResultCode, CompanyAndStructuresResult?.ResultCode,
                               ClientResult?.ResultCode, PfbResult?.ResultCode, OrderResult?.ResultCode, CaseFileResult?.ResultCode }
                       .Max(code => code ?? ResultCode.Nothing);
            }
            set { ownResultCode = value; }
        }
    }
}
