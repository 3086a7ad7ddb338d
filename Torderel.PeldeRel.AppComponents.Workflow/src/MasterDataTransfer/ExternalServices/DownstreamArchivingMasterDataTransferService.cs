/*
 * Offers client, order and case file transfers by number to outside callers and reports each
 * outcome as an integer. Each method opens a recorder scope and passes the number unchanged to the
 * DDMA transfer service, which is resolved lazily from the work item. It then maps the service's
 * boolean result to 1 for success and 0 for failure.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.ExternalServices
{
    /// <summary>
    /// Importiert die Stammdaten aus DB Stammdaten Architektur (DDMA) in die DMS Datenbank.
    /// </summary>
    [Service(typeof(IDownstreamArchivingMasterDataTransferService))]
    public class DownstreamArchivingMasterDataTransferService : IDownstreamArchivingMasterDataTransferService
    {
        // Fields
        private readonly WorkItem workItem;

        /// <summary>
        /// Cached instance behind the DdmaMasterDataTransferService property; it stays null until
        /// the first transfer call.
        /// </summary>
        private IDdmaMasterDataTransferService ddmaMasterDataTransferService;

        /// <summary>
        /// Die DDMA-Service.
        /// </summary>
        private IDdmaMasterDataTransferService DdmaMasterDataTransferService
        {
            get
            {
                // Resolved from the work item on first use and kept; while the lookup yields null,
                // it is repeated on each call.
                return this.ddmaMasterDataTransferService
                       ?? (this.ddmaMasterDataTransferService =
                           this.workItem.Services.Get<IDdmaMasterDataTransferService>(true));
            }
        }
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DownstreamArchivingMasterDataTransferService"/> class.
        /// </summary>        
        /// <param name="workItem">The work item.</param>
        public DownstreamArchivingMasterDataTransferService([ServiceDependency] WorkItem workItem)
        {
            // Only the work item is stored; the DDMA service is not looked up until a transfer
            // method runs.
            this.workItem = workItem;
        }

        #endregion

        /// <summary>
        /// Transfers the client with the specified client number.
        /// </summary>
        /// <param name="clientNumber">The client number that should be synchronized.</param>
        /// <returns>1 if the transfer succeeded, otherwise 0.</returns>
        public int GetClient(string clientNumber)
        {
            using (DmsRecorder.RecordScope(
                Reasons.Specification,
                OpCodes.DownstreamArchivingMasterDataTransferServiceModule.GetClient,
                null,
                Namespace.TraceCategory,
                this))
            {
                // The result becomes 1 for true and 0 for false. An exception from the DDMA
                // service is not caught here; it leaves through the using block, which still
                // closes the recorder scope.
                return this.DdmaMasterDataTransferService.GetClient(clientNumber) ? 1 : 0;
            }
        }

        /// <summary>
        /// Transfers the order with the specified order number.
        /// </summary>
        /// <param name="yearNumber">The order number with format [year/number]( eg. 2012/00001).</param>
        /// <returns>1 if the transfer succeeded, otherwise 0.</returns>
        public int GetOrder(string yearNumber)
        {
            using (DmsRecorder.RecordScope(
                Reasons.Specification,
                OpCodes.DownstreamArchivingMasterDataTransferServiceModule.GetOrder,
                null,
                Namespace.TraceCategory,
                this))
            {
                // The year number is passed on unchecked, so its format, for example "2012/00001",
                // is left to the DDMA service.
                return this.DdmaMasterDataTransferService.GetOrder(yearNumber) ? 1 : 0;
            }
        }

        /// <summary>
        /// Transfers the case file with the specified register number.
        /// </summary>
        /// <param name="registerNr">The register Nr.</param>
        /// <returns>
        /// 1 if the transfer succeeded, otherwise 0.
        /// </returns>
        public int GetCaseFile(string registerNr)
        {
            using (DmsRecorder.RecordScope(
                Reasons.Specification,
                OpCodes.DownstreamArchivingMasterDataTransferServiceModule.GetCaseFile,
                null,
                Namespace.TraceCategory,
                this))
            {
                // Uses the same mapping as GetClient: true gives 1 and false gives 0.
                return this.DdmaMasterDataTransferService.GetCaseFile(registerNr) ? 1 : 0;
            }
        }
    }
}
