/*
 * Stand-in for the result of the e-invoice recognition of a document (Torderel.ZUGFeRD.Interface
 * .BusinessObjects.OperationResult): its parts (InvoiceInfo, Invoice, LegalCheckResult, Company).
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class OperationResult
    {
        [DataMember]
        public List<Result> Results { get; set; } = new List<Result>();
    }
}
