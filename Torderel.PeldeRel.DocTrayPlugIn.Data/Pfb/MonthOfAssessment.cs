/*
 * A month of assessment (see IMonthOfAssessment): its number as the archive's field VM keeps it
 * and its name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    public class MonthOfAssessment : IMonthOfAssessment
    {
        public short Month { get; set; }

        public string Description { get; set; }
    }
}
