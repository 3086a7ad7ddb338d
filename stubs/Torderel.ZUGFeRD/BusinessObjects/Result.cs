/*
 * Stand-in for a part of the result of the e-invoice recognition (Torderel.ZUGFeRD.Interface
 * .BusinessObjects.Result): its outcome.
 */
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class Result
    {
        [DataMember]
        public ResultType ResultType { get; set; }
    }
}
