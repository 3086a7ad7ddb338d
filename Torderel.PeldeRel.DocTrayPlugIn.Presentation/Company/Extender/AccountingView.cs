/*
 * The view of the company mask's accounting extender ("Rechnungswesen"): the invoice's number,
 * amount and date, its date of payment (as a date or as a text, as the choice to store it as a date
 * says), the impersonal account, cost center and cost unit of the company and the FIBU account of
 * the business partner.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.AccountingView")]
    public class AccountingView : ExtenderView
    {
        private readonly TextBox dateOfPaymentAsString;
        private readonly TextBox dateOfPaymentAsDate;

        public AccountingView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "AccountingView", "panelAccounting", "ProgramPart.CompanyAccounting")
        {
            Form.AddText("panelInvoiceNumber", "Rechnungsnummer", "InvoiceNumber");
            Form.AddAmount("panelInvoiceAmount", "Rechnungsbetrag", "InvoiceAmount");
            Form.AddDate("panelInvoiceDate", "Rechnungsdatum", "InvoiceDate");
            Form.AddCheck("panelStoreDateOfPaymentAsDate", "Zahlungsziel als Datum", "StoreDateOfPaymentAsDate");
            dateOfPaymentAsString = Form.AddText("panelDateOfPaymentAsString", "Zahlungsziel", "DateOfPaymentAsString");
            dateOfPaymentAsDate = Form.AddDate("panelDateOfPaymentAsDate", "Zahlungsziel (Datum)", "DateOfPaymentAsDate");
            Form.AddChoice("panelImpersonalAccount", "Sachkonto", "ImpersonalAccounts", "Description", "Number", "SelectedImpersonalAccount");
            Form.AddChoice("panelCostCenter", "Kostenstelle", "CostCenters", "Description", "Number", "SelectedCostCenter");
            Form.AddChoice("panelCostUnit", "Kostenträger", "CostUnits", "Description", "Number", "SelectedCostUnit");
            Form.AddText("panelFibuAccount", "FIBU-Konto", "FibuAccount");
        }

        public override void Bind(object extender)
        {
            base.Bind(extender);
            if (extender == null)
                return;
            dateOfPaymentAsString.DataBindings.Add("Enabled", extender, "StoreDateOfPaymentAsString", false, DataSourceUpdateMode.Never);
            dateOfPaymentAsDate.DataBindings.Add("Enabled", extender, "StoreDateOfPaymentAsDate", false, DataSourceUpdateMode.Never);
        }
    }
}
