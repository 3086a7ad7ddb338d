using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// The module <see cref="SharedLayerDataComponent.Module.OrderDataModelManager" />
    /// defines the infrastructure layer codes for the shared framework.
    /// </summary>
    public sealed class OrderDataModelManagerModule : SharedLayerDataComponent
    {
        /// <summary>
        /// The <see cref="SharedLayerDataComponent.Module" /> that these codes are defined under.
        /// </summary>
        private const Module MODULE = Module.OrderDataModelManager;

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
        /// Reads exactly 1 Order from the underlying data, based on provided filter
        /// parameters.
        /// </summary>
        public static readonly OPCode ReadSingle = Create(1);

        /// <summary>
        /// Reads a collection of Order from the underlying data based on provided
        /// filter, group, and order parameters.
        /// </summary>
        public static readonly OPCode Read = Create(2);

        /// <summary>
        /// Inserts a new Order into the data model.
        /// </summary>
        public static readonly OPCode Insert = Create(3);

        /// <summary>
        /// Updates an Order in the data model
        /// </summary>
        public static readonly OPCode Update = Create(4);

        /// <summary>
        /// Deletes an Order with the specified key. This cannot be undone
        /// </summary>
        public static readonly OPCode Delete = Create(5);
    }
}
