/*
 * Represents one archive folder choice whose filter condition comes from its name alone; OrdnerId
 * is stored but plays no part in the condition, and DisplayValue is the name itself.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
    public class OrdnerObject : BusinessObjectBase, IOrdnerObject
    {
        /// <summary>
        /// Quotes the name for the ARP_ORDNER_BEZ condition, doubling single quotes: "A'B" gives
        /// "ARP_ORDNER_BEZ = 'A''B'", and a null name gives ''.
        /// </summary>
        private struct OrdnerBezeichnungMap
        {
            private string _ordnerBezeichnung;

            private const string IndexSearchField = "ARP_ORDNER_BEZ";

            public string OrdnerBezeichnung
            {
                get => _ordnerBezeichnung;
                set => _ordnerBezeichnung = value;
            }

            public string SearchCriteria
            {
                get => IndexSearchField + " = '" + _ordnerBezeichnung?.Replace("'", "''") + "'";
            }
        }

        private OrdnerBezeichnungMap _ordnerBezeichnungMap;

        public OrdnerObject()
        {
            _ordnerBezeichnungMap = new OrdnerBezeichnungMap();
        }

        /// <summary>
        /// Replaces the base SearchCriterias with the single name condition on every
        /// OrdnerBezeichnung set; until the first set, this class assigns none.
        /// </summary>
        private new void UpdateBaseValues()
        {
            SearchCriterias = new List<string> { _ordnerBezeichnungMap.SearchCriteria };
        }

        public override int? UniqueId
        {
            get { return base.UniqueId; }
            set { base.UniqueId = value; }
        }
        public string OrdnerId { get; set; }
        public string OrdnerBezeichnung
        {
            get { return _ordnerBezeichnungMap.OrdnerBezeichnung; }
            set
            {
                _ordnerBezeichnungMap.OrdnerBezeichnung = value;
                UpdateBaseValues();
            }
        }
        public override string SearchString
        {
            get { return base.SearchString; }
        }

        public string DisplayValue
        {
            get { return _ordnerBezeichnungMap.OrdnerBezeichnung; }
        }

    }
}
