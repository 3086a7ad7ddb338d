/*
 * Stand-in for the legal check of an e-invoice (Torderel.ZUGFeRD.Interface.BusinessObjects
 * .LegalCheckResult): whether it passed.
 */
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class LegalCheckResult : Result
    {
        [DataMember]
        public bool CheckPassed { get; set; }
    }
}
