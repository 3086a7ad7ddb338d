/*
 * Stand-in for the invoice data the e-invoice recognition read (Torderel.ZUGFeRD.Interface
 * .BusinessObjects.Invoice): date (DateTime.MinValue when unknown), gross amount, number, and
 * whether it is a test invoice, and the seller and the buyer with their tax registrations.
 */
using System;
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class Invoice : Result
    {
        [DataMember]
        public DateTime InvoiceDateFormatted { get; set; }

        [DataMember]
        public Amount AmountFormatted { get; set; }

        [DataMember]
        public string NumberFormatted { get; set; }

        [DataMember]
        public bool IsTestInvoice { get; set; }

        [DataMember]
        public TradeParty Seller { get; set; }

        [DataMember]
        public TradeParty Buyer { get; set; }
    }
}
