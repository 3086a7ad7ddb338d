using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// The module <see cref="SharedLayerDataComponent.Module.DmsDataModelManager" />
    /// defines the infrastructure layer codes for the shared framework.
    /// </summary>
    public sealed class DataModelManagerModule : SharedLayerDataComponent
    {
        /// <summary>
        /// The <see cref="SharedLayerDataComponent.Module" /> that these codes are defined under.
        /// </summary>
        private const Module MODULE = Module.DmsDataModelManager;

        /// <summary>
        /// Creates a new op code within the current module.
        /// </summary>
        /// <param name="code">The code to create.</param>
        /// <param name="tags">The tags to use.</param>
        /// <returns>The new op code.</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) =>
            new OPCode(Domain, (int)Layer,
            9, (int)MODULE, code, tags);

        /// <summary>
        /// Gets an connection through the <see cref="DataModelConnectionManager"/> for
        /// using and getting all meta datas for the clients connections.
        /// </summary>
        public static readonly OPCode DataModelConnectionManager = Create(1);

        /// <summary>
        /// Reads a collection of Dms DTO representations from the underlying data based on provided
        /// filter, group, and order parameters.
        /// </summary>
        public static readonly OPCode ReadMultiple = Create(2);

        /// <summary>
        /// Reads exactly 1 Dms DTO representation from the underlying data, based on provided filter
        /// parameters.
        /// </summary>
        public static readonly OPCode Read = Create(3);

        /// <summary>
        /// Inserts a new Dms DTO representation into the underlying data model.
        /// </summary>
        public static readonly OPCode Insert = Create(4);

        /// <summary>
        /// Updates an existing Dms DTO representation in the underlying data model
        /// </summary>
        public static readonly OPCode Update = Create(5);

        /// <summary>
        /// Deletes an Dms DTO representation from the data model.
        /// </summary>
        public static readonly OPCode Delete = Create(6);

        /// <summary>
        /// Sql parameters are added to an SqlCommand object.
        /// </summary>
        public static readonly OPCode AddPropertiesAsSqlParameters = Create(7);

        /// <summary>
        /// An Sql parameter is added to an SqlCommand object.
        /// </summary>
        public static readonly OPCode AddPropertyValueAsSqlParameter = Create(8);

        /// <summary>
        /// Instantiates the <see cref="IDataModelAccess"/>.
        /// </summary>
        public static readonly OPCode DataModelAccessService = Create(9);
    }
}
