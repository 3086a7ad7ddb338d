/*
 * Read-only placeholder heading the case file list; its number is "0", its short title, section
 * and SearchString are empty, and SearchCriterias is null, so it adds no condition.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
    public class EmptyAkteObject:IAkteObject
    {
        public string AkteKurzRubrum => string.Empty;
        public string AkteNummer => "0";
        public string AkteReferat => string.Empty;
        public string SearchString => string.Empty;
        public int? UniqueId => 0;
        public string DisplayValue => " keine Auswahl getroffen";
        public List<string> SearchCriterias => null;
        public string CriteriaString => string.Empty;
    }
}
