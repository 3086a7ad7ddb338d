/*
 * Stand-in for the part of the e-invoice recognition's result that tells whether the document is an
 * e-invoice (Torderel.ZUGFeRD.Interface.BusinessObjects.InvoiceInfo), with a text for the user.
 */
using System.Runtime.Serialization;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    [DataContract]
    public class InvoiceInfo : Result
    {
        [DataMember]
        public string InfoText { get; set; }
    }
}
