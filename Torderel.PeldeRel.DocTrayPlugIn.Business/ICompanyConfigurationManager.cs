/*
 * The configuration of the company mask: which filing configuration an area, folder and register
 * of the filing plan map to, the archive fields of the accounting values, the invoice approval
 * processes, the user's groups and the active order management system.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ICompanyConfigurationManager
    {
        string ActiveOrderManagementSystem { get; }

        string GetFilingPlanMapping(string area, string folder, string register);

        string GetAccountSetting(string invoiceField, string defaultField);

        IInvoiceProcess GetActiveProcess(IDictionary<string, string> invoiceProcessRelevantData);

        int GetInvoiceProcessCount();

        bool IsCurrentUserInGroup(string group);

        string GetArchiveInfo();
    }
}
