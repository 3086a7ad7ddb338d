/*
 * Stand-in for the host framework's kinds of database definition (Torderel.Framework.Data
 * .DatabaseDefinition): how a connection configuration names its database. The parts name only
 * PathName, a database given by the path of its file.
 */
namespace Torderel.Framework.Data
{
    public enum DatabaseDefinition
    {
        PathName
    }
}
