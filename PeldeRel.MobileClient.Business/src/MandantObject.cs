/*
 * Represents one client choice with a number and a name, each wrapped in a small struct that turns
 * its value into a filter condition. Setting MandantNummer or MandantBezeichnung rebuilds the base
 * SearchCriterias from both maps, and SearchString returns the base CriteriaString. MandantId is
 * stored but never enters the condition.
 */
using PeldeRel.MobileClient.Business.BusinesObjects;
using PeldeRel.MobileClient.Interface;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
    
    public class MandantObject: BusinessObjectBase, IMandantObject
    {
        /// <summary>
        /// Builds the number condition from the column named by the MandantNummer setting, e.g.
        /// "MANDANT_NR = 42 " with the default setting; the number is not quoted.
        /// </summary>
        private struct MandantenNummerMap
        {
            private int _mandantNummer;

            public int MandantNummer
            {
                get => _mandantNummer;
                set => _mandantNummer = value;
            }

            public string IndexSearchField
            {
                // In InidexDatei: MANDANT_NR
                get => PeldeRel.MobileClient.Business.Properties.Settings.Default.MandantNummer;
            }

            public string SearchCriteria
            {
                get => Properties.Settings.Default.MandantNummer
                            + " = " + _mandantNummer + " ";
            }
        }

        /// <summary>
        /// Builds the name condition as a quoted literal, doubling single quotes so "A'B" gives
        /// "MANDANT_BEZ = 'A''B'" with the default setting; a null name gives ''.
        /// </summary>
        private struct MandantenBezeichnungMap
        {
            private string _mandantBezeichnung;

            public string MandantBezeichnung
            {
                get => _mandantBezeichnung;
                set => _mandantBezeichnung = value;
            }

            public string IndexSearchField
            {
                // In IndexDatei: MANDANT_BEZ
                get => PeldeRel.MobileClient.Business.Properties.Settings.Default.MandantBezeichnung;
            }

            public string SearchCriteria
            {
                get => Properties.Settings.Default.MandantBezeichnung
                       + " = '" + _mandantBezeichnung?.Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// Mutable structs in non-readonly fields, so the property setters below change them in
        /// place; making them readonly fields or properties would break those in-place assignments.
        /// </summary>
        private MandantenBezeichnungMap _mandantenBezeichnungMap;
        private MandantenNummerMap _mandantenNummerMap;

        public MandantObject()
        {
            _mandantenNummerMap = new MandantenNummerMap();
            _mandantenBezeichnungMap = new MandantenBezeichnungMap();
        }
        /// <summary>
        /// Hides the base member with new and replaces SearchCriterias with both conditions on
        /// every mapped set, always in number-then-name order.
        /// </summary>
        private new void UpdateBaseValues()
        {
            SearchCriterias = new List<string> { _mandantenNummerMap.SearchCriteria,
                _mandantenBezeichnungMap.SearchCriteria };
        }

        public override int? UniqueId
        {
            get { return base.UniqueId; }
            set { base.UniqueId = value; }
        }
        public string MandantId { get; set; }
        public int MandantNummer
        {
            get { return _mandantenNummerMap.MandantNummer; }
            set
            {
                _mandantenNummerMap.MandantNummer = value;
                UpdateBaseValues();
            }
        }
        public string MandantBezeichnung
        {
            get { return _mandantenBezeichnungMap.MandantBezeichnung; }
            set
            {
                _mandantenBezeichnungMap.MandantBezeichnung = value;
                UpdateBaseValues();
            }
        }
        /// <summary>
        /// Number and name joined by a space, e.g. 42 and "Nord" give "42 Nord".
        /// </summary>
        public string DisplayValue
        {
            get { return _mandantenNummerMap.MandantNummer + " " 
                         + _mandantenBezeichnungMap.MandantBezeichnung; }
        }
        public override string SearchString
        {
            get { return CriteriaString; }
        }
    }


}
