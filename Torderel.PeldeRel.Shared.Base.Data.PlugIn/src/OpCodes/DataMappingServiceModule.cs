using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// The module <see cref="SharedLayerDataComponent.Module.DataMappingService" />
    /// defines the infrastructure layer codes for the shared framework.
    /// </summary>
    public sealed class DataMappingServiceModule : SharedLayerDataComponent
    {
        /// <summary>
        /// The <see cref="SharedLayerDataComponent.Module"/> that these codes are defined under
        /// </summary>
        private const Module MODULE = Module.DataMappingService;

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
        /// A data object is being mapped to its DTO representation.
        /// </summary>
        public static readonly OPCode MapToDto = Create(1);

        /// <summary>
        /// A data mapper is being retrieved given a <see cref="System.Type"/>.
        /// </summary>
        public static readonly OPCode GetDataMapper = Create(2);

        /// <summary>
        /// A data mapper is being retrieved from the cache given a <see cref="System.Type"/>.
        ///</summary>
        public static readonly OPCode GetDataMapperFromCache = Create(3);

        /// <summary>
        /// A data mapper is being retrieved from the service provider.
        /// </summary>
        public static readonly OPCode GetDataMapperAsService = Create(4);

    }
}
