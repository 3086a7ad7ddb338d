/*
 * Read-only placeholder heading the register list; its id is "0", its name and SearchString are
 * empty, and SearchCriterias is null, so it adds no condition.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;

namespace PeldeRel.MobileClient.Business
{
    public class EmptyRegisterObject: IRegisterObject
    {
        public string RegisterBezeichnung => string.Empty;
        public string RegisterId => "0";
        public string SearchString => string.Empty;
        public int? UniqueId => 0;
        public string DisplayValue => " keine Auswahl getroffen";
        public System.Collections.Generic.List<string> SearchCriterias => null;
        public string CriteriaString => string.Empty;
    }
}
