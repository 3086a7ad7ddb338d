/*
 * Which units (subject areas) a master-data transfer takes over: all (NoFilter) or one by its
 * number (SpecificUnit).
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public class FilterUnits
    {
        public bool NoFilter { get; set; }

        public bool SpecificUnit { get; set; }

        public int SearchUnitNumber { get; set; }

        public void SetFilterSpecificUnitNumber(int unitNumber)
        {
            NoFilter = false;
            SpecificUnit = true;
            SearchUnitNumber = unitNumber;
        }
    }
}
