/*
 * Read-only placeholder heading the archive folder list; its id is "0", its name and SearchString
 * are empty, and SearchCriterias is null, so it adds no condition.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
    public class EmptyOrdnerObject : IOrdnerObject
    {
        public string OrdnerBezeichnung => string.Empty;
        public string OrdnerId => "0";
        public string SearchString => string.Empty;
        public int? UniqueId => 0;
        public string DisplayValue => " keine Auswahl getroffen";
        public List<string> SearchCriterias => null;
        public string CriteriaString => string.Empty;
    }
}
