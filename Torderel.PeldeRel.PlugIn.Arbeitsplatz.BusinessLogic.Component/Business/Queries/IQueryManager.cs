/*
 * The query manager of the workplace plug-in: the saved queries (filters) of a DMS context.
 */
namespace Torderel.PeldeRel.Business.Queries
{
    public interface IQueryManager
    {
        /// <summary>The queries of the context; empty for none.</summary>
        IQueryCollection GetQueriesByContext(IDMSContext context);
    }
}
