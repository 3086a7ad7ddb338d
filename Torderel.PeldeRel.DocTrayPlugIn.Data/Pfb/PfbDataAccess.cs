/*
 * The months of assessment the index masks offer (see IPfbDataAccess). The DMS database keeps no
 * table of them: the archive's field VM holds the number of the period of assessment, the months 1
 * to 12, the quarters 41 to 44 and the half-years 21 and 22, the periods the program's multi-index
 * editing offers for VM.
 */
using System.Collections.Generic;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    [Service(typeof(IPfbDataAccess))]
    public sealed class PfbDataAccess : IPfbDataAccess
    {
        private static readonly string[] Months = { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };

        public IList<IMonthOfAssessment> ReadMonthOfAssessment()
        {
            var result = new List<IMonthOfAssessment>();
            for (short month = 1; month <= 12; month++)
                result.Add(new MonthOfAssessment { Month = month, Description = Months[month - 1] });
            for (short quarter = 1; quarter <= 4; quarter++)
                result.Add(new MonthOfAssessment { Month = (short)(40 + quarter), Description = quarter + ". Quartal" });
            for (short half = 1; half <= 2; half++)
                result.Add(new MonthOfAssessment { Month = (short)(20 + half), Description = half + ". Halbjahr" });
            return result;
        }
    }
}
