/*
 * The data of the tax office's mail book (Postfachbuch) that the index masks offer: the months of
 * assessment.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    public interface IPfbDataAccess
    {
        IList<IMonthOfAssessment> ReadMonthOfAssessment();
    }
}
