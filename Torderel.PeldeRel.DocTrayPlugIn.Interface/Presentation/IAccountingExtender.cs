/*
 * The accounting extender of the company mask ("Rechnungswesen"): the invoice's number, amount and
 * date and the impersonal account, cost centre and cost unit it is booked to.
 */
using System;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IAccountingExtender : IIndexMaskPresentationExtender
    {
        string InvoiceNumber { get; set; }

        double? InvoiceAmount { get; set; }

        DateTime? InvoiceDate { get; set; }

        string SelectedImpersonalAccount { get; set; }

        string SelectedCostCenter { get; set; }

        string SelectedCostUnit { get; set; }
    }
}
