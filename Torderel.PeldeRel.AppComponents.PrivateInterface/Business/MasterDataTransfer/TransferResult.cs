/*
 * The result of a master-data transfer step: its ResultCode, the message object and text of its
 * error or warning, and the counts of the records it transferred. Results of sub-steps join it:
 * AddSubResult keeps the sub-result and raises the code to the worse of both (Nothing < Success <
 * Warning < Error < Abort); AddResult also adds the sub-result's counts. Work may go on after the
 * step unless it failed or was cancelled.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Messages;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class TransferResult
    {
        private readonly List<TransferResult> subResults = new List<TransferResult>();

        public TransferResult()
        {
        }

        public TransferResult(ResultCode resultCode)
        {
            ResultCode = resultCode;
        }

        public TransferResult(ResultCode resultCode, int countTotal, int countSuccessful)
            : this(resultCode)
        {
            SetCounts(countTotal, countSuccessful);
        }

        public virtual ResultCode ResultCode { get; set; }

        /// <summary>The message of the step's error or warning, as the message manager shows it.</summary>
        public IMessageObject MessageObject { get; set; }

        public string Text { get; set; }

        public int? CountTotal { get; private set; }

        public int? CountSuccessful { get; private set; }

        public IReadOnlyCollection<TransferResult> SubResults => subResults;

        public void SetCounts(int countTotal, int countSuccessful)
        {
            CountTotal = countTotal;
            CountSuccessful = countSuccessful;
        }

        public void AddSubResult(TransferResult subResult)
        {
            if (subResult == null)
                return;
            subResults.Add(subResult);
            if (subResult.ResultCode > ResultCode)
                ResultCode = subResult.ResultCode;
        }

        /// <summary>Joins the result of a part of this step: its code as AddSubResult does, and its counts.</summary>
        public void AddResult(TransferResult result)
        {
            if (result == null)
                return;
            AddSubResult(result);
            if (result.CountTotal.HasValue || result.CountSuccessful.HasValue)
                SetCounts(CountTotal.GetValueOrDefault() + result.CountTotal.GetValueOrDefault(),
                          CountSuccessful.GetValueOrDefault() + result.CountSuccessful.GetValueOrDefault());
        }

        /// <summary>False once the step failed or was cancelled.</summary>
        public bool CheckContinueWorkAllowed()
        {
            return ResultCode != ResultCode.Error && ResultCode != ResultCode.Abort;
        }

        /// <summary>Adds the messages of this result and its sub-results to the collection.</summary>
        public void GetMessageCollection(IMessageCollection messageCollection)
        {
            if (MessageObject != null && !messageCollection.Contains(MessageObject))
                messageCollection.Add(MessageObject);
            foreach (var subResult in subResults.ToList())
                subResult.GetMessageCollection(messageCollection);
        }
    }
}
