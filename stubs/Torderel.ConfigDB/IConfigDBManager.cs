/*
 * Stand-in: the manager of the configuration database, which hands out the database.
 */
namespace Torderel.ConfigDB
{
    public interface IConfigDBManager
    {
        ConfigDatabase ConfigDB { get; }
    }
}
