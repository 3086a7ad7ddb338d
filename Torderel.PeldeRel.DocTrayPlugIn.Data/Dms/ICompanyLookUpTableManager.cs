/*
 * Fills the lists of the company mask's extenders: a list of a company from the cache of lists by
 * company, and a bound list with new entries, kept as the same object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface ICompanyLookUpTableManager
    {
        void RefreshLookUpTable(string lookUpTable, string companyNumber, IDictionary<string, IList<IDmsBaseField>> cache, BindingList<IDmsBaseField> target);

        void RefreshMultiSelectField(BindingList<IDmsBaseField> target, IList<IDmsBaseField> entries);
    }
}
