/*
 * Stand-in for the accounting host's booked receipt (Torderel.Irw.BusinessComponents.Common
 * .External.Buchen.Interface.BelegDatePair): the receipt's document id and the date it was booked.
 */
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public class BelegDatePair
    {
        public BelegDatePair(string docId, DateTime date)
        {
            DocId = docId;
            Date = date;
        }

        public string DocId { get; }

        public DateTime Date { get; }
    }
}
