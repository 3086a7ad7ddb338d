/*
 * Hands out connection handlers for the DMS database.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelConnectionManager
    {
        IConnectionHandler GetConnectionHandler();
    }
}
