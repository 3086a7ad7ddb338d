/*
 * Groups the data layer's fixed strings into two nested static classes: general constants for
 * packing arguments and naming components, and database settings covering connection key, file
 * name, configuration entry and login name. Every member is a compile-time constant.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    /// <summary>
    /// global constants for the PlugIn
    /// </summary>
    internal static class DataGlobals
    {
        internal static class Contants
        {
            /// <summary>
            /// A delemiter to provide two parameters by one string
            /// </summary>
            internal const string ArgumentDelimiter = "_";

            /// <summary>
            /// Plain string names for the composite service and the data manager.
            /// </summary>
            internal const string CompositeService = "CompositeService";
            internal const string DataManager = "DataManager";            
        }

        /// <summary>
        /// Settings that locate and open the SQL database; SectionName and KeyName together
        /// identify one configuration entry.
        /// </summary>
        internal static class Database
        {
            /// <summary>
            /// ConnectionKey to the Sql-Database
            /// </summary>
            internal const string ConnectionKey = "Torderel.PeldeRel.DmsDb";

            /// <summary>
            /// Name of the Database
            /// </summary>
            internal const string Name = "DMSDB.mdf";

            /// <summary>
            /// Name of used section
            /// </summary>
            internal const string SectionName = "TORDEREL Database";

            /// <summary>
            /// Name of used key
            /// </summary>
            internal const string KeyName = "Database";


            /// <summary>
            /// UserName to login to the database
            /// </summary>
            internal const string UserName = "D_DMSDB";
        }
    }
}
