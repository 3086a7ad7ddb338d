/*
 * Hands out the connection handler of the DMS database: the open SQL connection, and the
 * transaction running on it, that a command of the program runs on.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelConnectionManager
    {
        IConnectionHandler GetConnectionHandler();
    }
}
