/*
 * The law files of the law-office system, loaded late: the full list comes from its data access.
 */
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Collections;

namespace Torderel.PeldeRel.DocTrayPlugIn.Phantasy
{
    public class LawfileLazyLoadCollection<T> : LazyLoadCollection<T> where T : class, IBrowseLawfile
    {
        private readonly IPhantasyDataAccess phantasyDataAccess;

        public LawfileLazyLoadCollection(IPhantasyDataAccess phantasyDataAccess)
        {
            this.phantasyDataAccess = phantasyDataAccess;
        }

        protected override IEnumerable<T> LoadFullList()
        {
            return this.phantasyDataAccess.ReadLawfiles().OfType<T>();
        }
    }
}
