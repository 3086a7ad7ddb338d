/*
 * Runs the five mail master-data transfers in a fixed order when the options enable them,
 * collecting each one's outcome as a sub-result of a single TransferResult. The chain is incoming
 * types, outgoing types, incoming document types, outgoing document types, then senders and
 * recipients. It stops as soon as the combined result no longer allows further work. Each step is
 * a separate transfer manager resolved lazily from the work item and handed the same wait dialog,
 * so progress text and cancellation carry across the whole chain. Exceptions escaping a step are
 * written to the protocol here, at the coordinator level.
 */
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    [Service(typeof(IInboundOutboundAddressorRecipientsMasterDataTransferManager))]
    public sealed class InboundOutboundAddressorRecipientsMasterDataTransferManager : IInboundOutboundAddressorRecipientsMasterDataTransferManager
    {
        #region Fields

        /// <summary>
        /// Source of all the step managers below; each backing field stays null until its property
        /// is first read and then holds the resolved instance.
        /// </summary>
        private readonly WorkItem workItem;
        private IAddressorRecipientsMasterDataTransferManager _addressorRecipientsMasterDataTransferManager;
        private IInboundTypeMasterDataTransferManager _inboundTypeMasterDataTransferManager;
        private IInboundDocumentTypeMasterDataTransferManager _inboundDocumentTypeMasterDataTransferManager;
        private IOutboundTypeMasterDataTransferManager _outboundTypeMasterDataTransferManager;
        private IOutboundDocumentTypeMasterDataTransferManager _outboundDocumentTypeMasterDataTransferManager;
        private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;
        #endregion

        #region Constructor

        public InboundOutboundAddressorRecipientsMasterDataTransferManager([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        #endregion

        #region Property

        private IAddressorRecipientsMasterDataTransferManager AddressorRecipientsMasterDataTransferManager
        {
            // Looked up once on first access and then reused; the other properties follow the same
            // pattern.
            get { return _addressorRecipientsMasterDataTransferManager ?? (_addressorRecipientsMasterDataTransferManager = workItem.Services.Get<IAddressorRecipientsMasterDataTransferManager>(true)); }
        }

        private IInboundTypeMasterDataTransferManager InboundTypeMasterDataTransferManager
        {
            get { return _inboundTypeMasterDataTransferManager ?? (_inboundTypeMasterDataTransferManager = workItem.Services.Get<IInboundTypeMasterDataTransferManager>(true)); }
        }

        private IInboundDocumentTypeMasterDataTransferManager InboundDocumentTypeMasterDataTransferManager
        {
            get { return _inboundDocumentTypeMasterDataTransferManager ?? (_inboundDocumentTypeMasterDataTransferManager = workItem.Services.Get<IInboundDocumentTypeMasterDataTransferManager>(true)); }
        }

        private IOutboundDocumentTypeMasterDataTransferManager OutboundDocumentTypeMasterDataTransferManager
        {
            get { return _outboundDocumentTypeMasterDataTransferManager ?? (_outboundDocumentTypeMasterDataTransferManager = workItem.Services.Get<IOutboundDocumentTypeMasterDataTransferManager>(true)); }
        }

        private IOutboundTypeMasterDataTransferManager OutboundTypeMasterDataTransferManager
        {
            get { return _outboundTypeMasterDataTransferManager ?? (_outboundTypeMasterDataTransferManager = workItem.Services.Get<IOutboundTypeMasterDataTransferManager>(true)); }
        }

        private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
        {
            get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
        }

        #endregion

        #region IInboundOutboundAddressorRecipientsMasterDataTransferManager

        public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions)
        {
            using (DmsRecorder.RecordScope(Reasons.EntryPoint, OpCodes.InboundOutboundAddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, null, Namespace.TraceCategory, this))
            {
                // The check runs before the try, so an exception from it is not written to the
                // protocol by the handlers below.
                Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");
                var transferResult = new TransferResult();
                try
                {
                    // When Pfb is off, the untouched result is returned with no header written and
                    // no step run.
                    if (!dataTransferOptions.Pfb)
                    {
                        return transferResult;
                    }
                    ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_PfB_Header_Main");
                 
                    // Each step's result is attached before the check, so the caller still sees
                    // the details of the step that stopped the chain. For example, if the combined
                    // result after the outgoing-type step no longer allows work, the three later
                    // steps never run.
                    transferResult.AddSubResult(InboundTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    transferResult.AddSubResult(OutboundTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    transferResult.AddSubResult(InboundDocumentTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    transferResult.AddSubResult(OutboundDocumentTypeMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    if (!transferResult.CheckContinueWorkAllowed())
                    {
                        return transferResult;
                    }

                    // Last step, so its result is added without a continue check.
                    transferResult.AddSubResult(AddressorRecipientsMasterDataTransferManager.ExecuteMasterDataTransfer(waitingDialog));
                    return transferResult;
                }
                catch (DmsAppComponentsBusinessException e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundOutboundAddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundOutboundAddressorRecipients_Transfer_Error");
                }
                catch (Exception e)
                {
                    ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.InboundOutboundAddressorRecipientsMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, e, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_InboundOutboundAddressorRecipients_Transfer_Error");
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                }
                return transferResult;
            }
        } 
        #endregion
    }
}
