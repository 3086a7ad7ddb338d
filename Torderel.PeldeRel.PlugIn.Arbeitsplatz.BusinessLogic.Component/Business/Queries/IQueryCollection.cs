/*
 * The saved queries of a DMS context.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Business.Queries
{
    public interface IQueryCollection : IEnumerable<IQuery>
    {
    }
}
