/*
 * IProtocolMasterDataTransferManager of the app components.
 */
using System;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    /// <summary>
    /// Writes the protocol of a master-data transfer, from InitProtocol to CloseProtocol, whose
    /// flag decides whether the protocol is deleted. It takes headers, plain lines, counts,
    /// warnings and errors, most of them named by a resource key with arguments. The writers that
    /// take a TransferResult also set values on that result.
    /// </summary>
    public interface IProtocolMasterDataTransferManager
    {
        string GetProtocolPath();
        void InitProtocol(bool singleMasterDataTransfer);
        void HeaderObject(string resourceDataHandlerKey, int precedingNewLines = 1, params object[] parametersForResourceText);
        void HeaderObjectText(string text, int precedingNewLines = 1);
        void ProtokollAndSetCountsSingleTransfer(OPCode opCode, string traceCategory, TransferResult transferResult, bool success, string itemName);
        /// <summary>
        /// The counts come as countSuccessful, then countTotal, which is the reverse of the order
        /// TransferResult.SetCounts(countTotal, countSuccessful) uses.
        /// </summary>
        void ProtokollAndSetCounts(OPCode opCode, string traceCategory, TransferResult transferResult, int countSuccessful, int countTotal, string resourceDataHandlerKeyObjectName);
        /// <summary>
        /// The extension calls this with text null and addTextToResult false. Because the extension
        /// saves the ResultCode and restores it when told not to overwrite, this method may change
        /// the code.
        /// </summary>
        void ProtcolAndResultWarning(OPCode opCode, string traceCategory, TransferResult transferResult, string text, string resourceDataHandlerKey, Exception exception = null, bool addTextToResult = false, params object[] parametersForResourceText);
        void ProtcolAndResultWarningObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text);
        void ProtcolAndResultWarningObjectRead(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text);
        void ProtcolAndResultErrorObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text);
        /// <summary>
        /// The extension passes its text as protokollText and afterwards sets the result's Text to
        /// that same text.
        /// </summary>
        void ProtcolAndResultError(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string resourceDataHandlerKey, string protokollText = null, params object[] parametersForResourceText);
        void Result(OPCode opCode, string traceCategory, TransferResult result);
        void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines = 0);
        void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines, params object[] arguments);
        void CloseProtocol(bool deleteProtokoll);
    }
}
