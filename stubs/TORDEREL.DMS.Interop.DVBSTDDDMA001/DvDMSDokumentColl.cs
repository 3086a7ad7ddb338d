/*
 * Stand-in: a collection of DDMA documents, numbered from 1 as COM collections are.
 */
using System.Collections.Generic;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSDokumentColl
    {
        private readonly List<DvDMSDokument> dokumente;

        public DvDMSDokumentColl(IEnumerable<DvDMSDokument> dokumente)
        {
            this.dokumente = new List<DvDMSDokument>(dokumente);
        }

        public int Count => dokumente.Count;

        public DvDMSDokument Item(int index)
        {
            return dokumente[index - 1];
        }
    }
}
