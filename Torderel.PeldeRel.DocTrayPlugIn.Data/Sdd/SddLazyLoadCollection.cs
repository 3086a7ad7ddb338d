/*
 * The tax clients of the master-data system, loaded late: the full list comes from the SDD data
 * access.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Collections;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public class SddLazyLoadCollection<T> : LazyLoadCollection<T> where T : class, IBrowseClient
    {
        private readonly ISddDataAccess sddDataAccess;

        public SddLazyLoadCollection(ISddDataAccess sddDataAccess)
        {
            this.sddDataAccess = sddDataAccess;
        }

        protected override IEnumerable<T> LoadFullList()
        {
            return this.sddDataAccess.ReadClients().OfType<T>();
        }
    }
}
