/*
 * The kind of database that holds the DMS data.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    public enum PlugInDatabaseType
    {
        SqlServer = 0,
        Postgres = 1
    }
}
