/*
 * The configuration of the company mask (see ICompanyConfigurationManager), read from the plug-in's
 * CompanyConfiguration.xml: the filing configuration of an area, folder and register of the filing
 * plan (an entry naming area, folder and register before one naming area and folder, before one
 * naming the area alone; none gives no configuration) and the active order management system.
 * The archive fields of the accounting values are their default fields; the active invoice
 * approval process is the default one of the file. The current user's groups are those of the user
 * logged in to the archive (ISaperionApplication of DmsServiceProvider, a ';'-separated list).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(ICompanyConfigurationManager))]
    public sealed class CompanyConfigurationManager : ICompanyConfigurationManager
    {
        private readonly XElement configuration;

        public CompanyConfigurationManager()
        {
            using (var stream = typeof(CompanyConfigurationManager).Assembly.GetManifestResourceStream("Torderel.PeldeRel.DocTrayPlugIn.Business.CompanyConfiguration.xml"))
                configuration = XDocument.Load(stream).Root;
        }

        public string ActiveOrderManagementSystem => (string)configuration.Attribute("OrderManagementSystem");

        public string GetFilingPlanMapping(string area, string folder, string register)
        {
            return configuration.Elements("FilingPlan")
                                .Where(entry => Matches(entry, "Area", area) && Matches(entry, "Folder", folder) && Matches(entry, "Register", register))
                                .OrderByDescending(entry => entry.Attributes().Count())
                                .Select(entry => (string)entry.Attribute("Configuration"))
                                .FirstOrDefault();
        }

        public string GetAccountSetting(string invoiceField, string defaultField)
        {
            return defaultField;
        }

        public IInvoiceProcess GetActiveProcess(IDictionary<string, string> invoiceProcessRelevantData)
        {
            return configuration.Elements("InvoiceProcess").Select(process => new InvoiceProcess(process)).FirstOrDefault(process => process.IsDefault);
        }

        public int GetInvoiceProcessCount()
        {
            return configuration.Elements("InvoiceProcess").Count();
        }

        public bool IsCurrentUserInGroup(string group)
        {
            string groups = DmsServiceProvider.GetService<ISaperionApplication>().CurrentUser?.Groups ?? string.Empty;
            return groups.Split(';').Any(name => string.Equals(name.Trim(), group, StringComparison.OrdinalIgnoreCase));
        }

        public string GetArchiveInfo()
        {
            return Environment.UserName + " " + DateTime.Now;
        }

        /// <summary>An entry without the attribute matches every value.</summary>
        private static bool Matches(XElement entry, string attribute, string value)
        {
            XAttribute given = entry.Attribute(attribute);
            return given == null || string.Equals(given.Value, value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
