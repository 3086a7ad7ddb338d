/*
 * Stand-in for a tax registration of an e-invoice party: its scheme ("VA" VAT id, "FC" tax number)
 * and value.
 */
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class TaxRegistration
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
