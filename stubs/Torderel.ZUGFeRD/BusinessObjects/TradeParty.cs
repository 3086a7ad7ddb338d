/*
 * Stand-in for a party of an e-invoice (seller or buyer) as the recognition read it: its tax
 * registrations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class TradeParty
    {
        [DataMember]
        public List<TaxRegistration> TaxRegistrations { get; set; } = new List<TaxRegistration>();
    }
}
