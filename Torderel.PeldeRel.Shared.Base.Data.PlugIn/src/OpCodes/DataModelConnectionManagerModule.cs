/*
 * Gives the three traced steps of the data model connection manager their own fixed OPCodes, each
 * built once at class initialization through the private Create helper.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// Contains types and methods for monitoring execution of module: cl_Dms_Dat_Cmp
    /// </summary>
    public sealed class DataModelConnectionManagerModule : SharedLayerDataComponent
    {
        /// <summary>
        /// Fixes this class's entry in the SharedLayerDataComponent.Module enumeration at compile
        /// time.
        /// </summary>
        private const SharedLayerDataComponent.Module MODULE = SharedLayerDataComponent.Module.DmsDataModelConnectionManager;
        /// <summary>
        /// Has the same shape as the composite service helper, but the fourth argument is 4. So
        /// GetConnectionHandler = Create(3) gives (OPDomain.Database, 9, 9, 4, 3, OPCodeTags.None),
        /// which differs from the composite service's Read only in that argument.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) { return new OPCode(OPDomain.Database, (int)Layer, 9, (int)MODULE, code, tags); }

        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelConnectionManager.InitializeDatabaseConnection"/>
        /// </summary>
        public static readonly OPCode InitializeDatabaseConnection = Create(1);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelConnectionManager.GetDatabasePath"/>
        /// </summary>
        public static readonly OPCode GetDatabasePath = Create(2);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelConnectionManager.GetConnectionHandler"/>
        /// </summary>
        public static readonly OPCode GetConnectionHandler = Create(3);

    }
}
