/*
 * Reads the results of the e-invoice recognition (see IZugferdManager): the company (Mandant) of
 * the DMS database whose tax number is one of the tax registrations of the invoice's buyer (tax
 * number or VAT id, compared by their letters and digits). Of several such companies the selected
 * one stays; else only a single one is found. An invoice without a buyer or without tax
 * registrations names no company (null).
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.ZUGFeRD.Interface.BusinessObjects;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Zugferd
{
    [Service(typeof(IZugferdManager))]
    public sealed class ZugferdManager : IZugferdManager
    {
        private const int FirstJobState = (int)DmsSysIndexState.DmsSysIndexStateJobFirst;

        private readonly IDmsDataModelAccessService dataModelAccess;

        [InjectionConstructor]
        public ZugferdManager([ServiceDependency] IDmsDataModelAccessService dataModelAccess)
        {
            this.dataModelAccess = dataModelAccess;
        }

        public string FindCompany(OperationResult result, string selectedCompany)
        {
            Invoice invoice = result?.Results.OfType<Invoice>().FirstOrDefault();
            if (invoice?.Buyer == null)
                return null;
            IList<string> registrations = invoice.Buyer.TaxRegistrations.Select(registration => Normalized(registration.Value)).Where(value => value.Length > 0).ToList();
            if (registrations.Count == 0)
                return null;

            IList<string> companies = dataModelAccess.AsDataModelAccess<IClient>().Read(client => client.SysIndexState < FirstJobState)
                                                     .Where(client => registrations.Contains(Normalized(client.TaxNo)))
                                                     .Select(client => client.Number)
                                                     .ToList();
            if (companies.Contains(selectedCompany))
                return selectedCompany;
            return companies.Count == 1 ? companies[0] : null;
        }

        private static string Normalized(string taxRegistration)
        {
            return new string((taxRegistration ?? string.Empty).Where(char.IsLetterOrDigit).Select(char.ToUpperInvariant).ToArray());
        }
    }
}
