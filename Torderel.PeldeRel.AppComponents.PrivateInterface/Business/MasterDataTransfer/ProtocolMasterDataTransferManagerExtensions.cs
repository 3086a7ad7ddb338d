/*
 * The protocol writers of the master-data transfer in the form some managers call them: a warning
 * with its resource key (writeResourceText) that may leave the result code as it is, an error whose
 * text replaces the common text, and the count of a single transfer by its success.
 */
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public static class ProtocolMasterDataTransferManagerExtensions
    {
        public static void ProtcolAndResultWarning(this IProtocolMasterDataTransferManager protocol, OPCode opCode, string traceCategory,
            TransferResult transferResult, string writeResourceText, Exception exception = null, bool overwriteResultCode = true, object[] overWriteArgs = null)
        {
            ResultCode? before = transferResult?.ResultCode;
            protocol.ProtcolAndResultWarning(opCode, traceCategory, transferResult, null, writeResourceText, exception, false, overWriteArgs ?? new object[0]);
            if (!overwriteResultCode && before.HasValue)
                transferResult.ResultCode = before.Value;
        }

        public static void ProtcolAndResultError(this IProtocolMasterDataTransferManager protocol, OPCode opCode, string traceCategory,
            TransferResult transferResult, Exception exception, string overWriteCommonText)
        {
            protocol.ProtcolAndResultError(opCode, traceCategory, transferResult, exception, null, overWriteCommonText);
            if (transferResult != null)
                transferResult.Text = overWriteCommonText;
        }

        public static void ProtokollAndSetCountsSingleTransfer(this IProtocolMasterDataTransferManager protocol, OPCode opCode, string traceCategory,
            TransferResult transferResult, bool writingSuccessful, string itemName)
        {
            protocol.ProtokollAndSetCountsSingleTransfer(opCode, traceCategory, transferResult, success: writingSuccessful, itemName: itemName);
        }
    }
}
