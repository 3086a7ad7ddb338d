/*
 * Stand-in: the manager of the configuration database.
 */
namespace Torderel.ConfigDB
{
    public class ConfigDBManager : IConfigDBManager
    {
        public ConfigDatabase ConfigDB { get; } = new ConfigDatabase();
    }
}
