/*
 * The saved queries (filters) of the DMS contexts.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Business.Queries
{
    public interface IQueryManager
    {
        IList<IQuery> GetQueriesByContext(IDMSContext context);
    }
}
