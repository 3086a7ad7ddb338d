/*
 * Represents one register choice in the archive hierarchy. Like the folder object, it filters by
 * name only and shows the name as DisplayValue, while RegisterId is carried but not filtered.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
    public class RegisterObject : BusinessObjectBase, IRegisterObject
    {
        private struct RegisterBezeichnungMap
        {
            private string _registerBezeichnung;
            private const string indexSearchField = "ARP_REGISTER_BEZ";
            
            public string RegisterBezeichnung
            {
                get => _registerBezeichnung;
                set => _registerBezeichnung = value;
            }

            public string IndexSearchField
            {
                get => indexSearchField;
            }

            /// <summary>
            /// Quotes the name for ARP_REGISTER_BEZ, doubling single quotes so "A'B" becomes
            /// "ARP_REGISTER_BEZ = 'A''B'"; a null name yields ''.
            /// </summary>
            public string SearchCriteria
            {
                get => indexSearchField + " = '" + _registerBezeichnung?.Replace("'", "''") + "'";
            }
        }  
        
        private RegisterBezeichnungMap _registerBezeichnungMap;

        public RegisterObject()
        {
            _registerBezeichnungMap = new RegisterBezeichnungMap();
        }

        /// <summary>
        /// Called from the RegisterBezeichnung setter to rebuild SearchCriterias as a one-item
        /// list; new hides the base member of the same name.
        /// </summary>
        private new void UpdateBaseValues()
        {
            SearchCriterias = new List<string> { _registerBezeichnungMap.SearchCriteria };
        }

        public override int? UniqueId
        {
            get { return base.UniqueId; }
            set { base.UniqueId = value; }
        }
        public string RegisterId { get; set; }
        public string RegisterBezeichnung
        {
            get { return _registerBezeichnungMap.RegisterBezeichnung; }
            set
            {
                _registerBezeichnungMap.RegisterBezeichnung = value;
                UpdateBaseValues();
            }
        }
        public override string SearchString
        {
            get { return base.SearchString; }
        }
        public string DisplayValue
        {
            get { return _registerBezeichnungMap.RegisterBezeichnung; }
        }
    }
}
