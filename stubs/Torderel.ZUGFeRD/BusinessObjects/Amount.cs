/*
 * Stand-in for an amount of an e-invoice (Torderel.ZUGFeRD.Interface.BusinessObjects.Amount): its
 * value (-1 when unknown) and currency.
 */
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class Amount
    {
        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public string Currency { get; set; }
    }
}
