using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// The module <see cref="SharedLayerDataComponent.Module.DataModelAccessService" />
    /// defines the infrastructure layer codes for the shared framework.
    /// </summary>
    public sealed class DataModelAccessServiceModule : SharedLayerDataComponent
    {
        /// <summary>
        /// The <see cref="SharedLayerDataComponent.Module"/> that these codes are defined under
        /// </summary>
        private const Module MODULE = Module.DataModelAccessService;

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
        /// An IDataModelAccess is being retrieved.
        /// </summary>
        public static readonly OPCode AsDataModelAccess = Create(1);

        /// <summary>
        /// A DataModelAccessComposite Service is being instantiated.
        /// </summary>
        public static readonly OPCode InstantiateDataModelCompositeService = Create(2);

        /// <summary>
        /// Instantiate a BasicDataModelCompositeHandler.
        /// </summary>
        public static readonly OPCode InstantiateBasicDataModelCompositeHandler = Create(3);

    }
}
