/*
 * What the data-quality tool knows about the system it checks: which tables the DMS database
 * holds, the kind of database, and which master-data programs are installed.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    public interface IDQToolSystemManager
    {
        bool ExistsTable(string tableName);

        PlugInDatabaseType GetDatabaseType();

        bool IsEoComfortInstalled();

        bool IsPhantasyInstalled();
    }
}
