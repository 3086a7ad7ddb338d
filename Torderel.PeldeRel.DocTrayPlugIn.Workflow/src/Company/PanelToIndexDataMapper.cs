/*
 * Translates the name of a form panel into the index data item keys that panel stands for, so
 * other code can act on the matching index fields. The lookup is a plain switch on exact,
 * case-sensitive panel names, and every call builds a new list, so a caller may change the result
 * without affecting later calls.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company
{
	internal class PanelToIndexDataMapper
	{
		/// <summary>
		/// Never returns null: a name that is not listed, including null, gives an empty list, for
		/// example "panelFoo" yields no items.
		/// </summary>
		internal static List<string> GetIndexDataItems(string key)
		{
			switch (key)
			{
        // Keys prefixed IndexMask belong to the general index mask; the other prefixes name the
        // view whose field the panel maps to, for example panelInvoiceNumber gives
        // AccountingView.InvoiceNumber.
        case "panelDocumentInbound":             return new List<string> { "IndexMask.DocumentInboundDate" };
        case "panelDocumentOutbound":            return new List<string> { "IndexMask.DocumentOutboundDate" };
        case "panelCompany":                     return new List<string> { "IndexMask.Company" };
        case "panelBusinessPartnerType":         return new List<string> { "IndexMask.BusinessPartnerType" };
        case "panelBusinessPartner":             return new List<string> { "IndexMask.BusinessPartner" };
        case "panelArea":                        return new List<string> { "IndexMask.Area" };
        case "panelFolder":                      return new List<string> { "IndexMask.Folder" };
        case "panelRegister":                    return new List<string> { "IndexMask.Register" };
        case "panelTopic":                       return new List<string> { "IndexMask.Topic" };
        case "panelYearOfAssessment":            return new List<string> { "IndexMask.YearOfAssessment" };
        case "panelMonthOfAssessment":           return new List<string> { "IndexMask.MonthOfAssessment" };
        case "panelResponsible":                 return new List<string> { "IndexMask.Responsible" };
        case "panelNoticeEmployees":             return new List<string> { "IndexMask.NoticeEmployees" };
        case "panelDocumentState":               return new List<string> { "IndexMask.DocumentState" };
        case "panelReminderDate":                return new List<string> { "IndexMask.ReminderDate" };
        case "panelNote":                        return new List<string> { "IndexMask.Note" };
        case "panelInvoiceNumber":               return new List<string> { "AccountingView.InvoiceNumber" };
        case "panelInvoiceDate":                 return new List<string> { "AccountingView.InvoiceDate" };
        case "panelInvoiceAmount":               return new List<string> { "AccountingView.InvoiceAmount" };
        // The payment date panel is the only one mapping to several items: four keys covering the
        // date and string forms of DateOfPayment and of StoreDateOfPayment, so a caller handling
        // this panel deals with all four at once.
        case "panelDateOfPayment":               return new List<string> { "AccountingView.DateOfPaymentAsDate", "AccountingView.DateOfPaymentAsString", "AccountingView.StoreDateOfPaymentAsDate", "AccountingView.StoreDateOfPaymentAsString" };
        case "panelCostCenter":                  return new List<string> { "AccountingView.CostCenter" };
        case "panelCostUnit":                    return new List<string> { "AccountingView.CostUnit" };
        case "panelImpersonalAccount":           return new List<string> { "AccountingView.ImpersonalAccount" };
        case "panelFibuAccount":                 return new List<string> { "AccountingView.FibuAccount" };
        // panelEmployee falls through to the same list as panelPersonalNumber, so both panels map
        // to the single personnel number item.
        case "panelEmployee":
        case "panelPersonalNumber":              return new List<string> { "HumanResourcesView.PersonnelNumber" };
        case "panelContractNumber":              return new List<string> { "ContractsView.ContractNumber" };
        case "panelContractStartDate":           return new List<string> { "ContractsView.ContractStartDate" };
        case "panelContractEndDate":             return new List<string> { "ContractsView.ContractEndDate" };
        case "panelContractState":               return new List<string> { "ContractsView.ContractState" };
        case "panelContractPeriod":              return new List<string> { "ContractsView.ContractPeriod" };
        // The contract reminder panel maps to ReminderUser, not to a date item, unlike
        // panelReminderDate, which maps to IndexMask.ReminderDate.
        case "panelContractReminder":            return new List<string> { "ContractsView.ReminderUser" };
        case "panelArticleNumber":               return new List<string> { "ProductsView.ProductNumber" };
        case "panelArticleName":                 return new List<string> { "ProductsView.ProductName" };
        case "panelRecordNumber":                return new List<string> { "OrderRecordsView.RecordNumber" };
        case "panelRecordDate":                  return new List<string> { "OrderRecordsView.RecordDate" };
        case "panelOperation":                   return new List<string> { "OrderManagementView.Operation" };
        case "panelProject":                     return new List<string> { "OrderManagementView.Project" };
        case "panelOrderFile":                   return new List<string> { "OrderProcessingView.OrderFile" };
        // Unknown names, case variants such as "PanelNote" and the empty string all end here with
        // an empty list, so a panel without a mapping yields no index items.
        default:                                 return new List<string>();
			}
		}
	}
}
