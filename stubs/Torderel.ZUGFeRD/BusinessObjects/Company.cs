/*
 * Stand-in for the company (client) an e-invoice was found to be addressed to
 * (Torderel.ZUGFeRD.Interface.BusinessObjects.Company): its number.
 */
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class Company : Result
    {
        [DataMember]
        public ulong Number { get; set; }
    }
}
