/*
 * A saved query (filter) of a DMS context, by id and name.
 */
namespace Torderel.PeldeRel.Business.Queries
{
    public interface IQuery
    {
        int Id { get; }

        string Name { get; }
    }
}
