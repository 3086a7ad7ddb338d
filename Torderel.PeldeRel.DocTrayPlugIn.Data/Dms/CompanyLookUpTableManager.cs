/*
 * Fills the lists of the company mask's extenders (see ICompanyLookUpTableManager). A look-up table
 * of a company is read once into the cache by company: the impersonal accounts
 * ("AccountingView.ImpersonalAccount") are the company's live accounts of N_KONTO_SKIL. A bound
 * list is refilled in place with the entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    [Service(typeof(ICompanyLookUpTableManager))]
    public sealed class CompanyLookUpTableManager : ICompanyLookUpTableManager
    {
        private readonly IDmsDataAccess dmsDataAccess;

        [InjectionConstructor]
        public CompanyLookUpTableManager([ServiceDependency] IDmsDataAccess dmsDataAccess)
        {
            this.dmsDataAccess = dmsDataAccess;
        }

        public void RefreshLookUpTable(string lookUpTable, string companyNumber, IDictionary<string, IList<IDmsBaseField>> cache, BindingList<IDmsBaseField> target)
        {
            IList<IDmsBaseField> entries;
            if (companyNumber == null)
                entries = new List<IDmsBaseField>();
            else if (!cache.TryGetValue(companyNumber, out entries))
                cache[companyNumber] = entries = lookUpTable == "AccountingView.ImpersonalAccount" ? dmsDataAccess.ReadImpersonalAccounts(companyNumber) : new List<IDmsBaseField>();
            RefreshMultiSelectField(target, entries);
        }

        public void RefreshMultiSelectField(BindingList<IDmsBaseField> target, IList<IDmsBaseField> entries)
        {
            target.Clear();
            foreach (IDmsBaseField entry in entries)
                target.Add(entry);
        }
    }
}
