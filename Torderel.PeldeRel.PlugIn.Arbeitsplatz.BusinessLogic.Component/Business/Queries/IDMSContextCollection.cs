/*
 * The DMS contexts of a list, such as the navigation of the workplace.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Business.Queries
{
    public interface IDMSContextCollection : IEnumerable<IDMSContext>
    {
    }
}
