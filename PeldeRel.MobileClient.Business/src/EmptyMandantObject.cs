/*
 * Read-only placeholder heading the client choice list, with number 0 and id "0"; its empty
 * SearchString contributes no filter condition and SearchCriterias is null.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
    public class EmptyMandantObject : IMandantObject
    {
        public int? UniqueId => 0;
        public string MandantId => "0";
        public int MandantNummer => 0;
        public string MandantBezeichnung => string.Empty;
        public string DisplayValue => " keine Auswahl getroffen";
        public string SearchString => string.Empty;
        public List<string> SearchCriterias => null;
        public string CriteriaString => string.Empty;
    }
}
