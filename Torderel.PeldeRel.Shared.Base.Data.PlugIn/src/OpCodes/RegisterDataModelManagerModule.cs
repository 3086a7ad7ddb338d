using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// The module <see cref="SharedLayerDataComponent.Module.RegisterDataModelManager" />
    /// defines the infrastructure layer codes for the shared framework.
    /// </summary>
    public sealed class RegisterDataModelManagerModule : SharedLayerDataComponent
    {
        /// <summary>
        /// The <see cref="SharedLayerDataComponent.Module" /> that these codes are defined under.
        /// </summary>
        private const Module MODULE = Module.RegisterDataModelManager;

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
        /// Reads a collection of Register DTO representations from the underlying data based on provided
        /// filter, register and order parameters.
        /// </summary>
        public static readonly OPCode Read = Create(1);

        /// <summary>
        /// Updates an existing Register DTO representation in the underlying data model
        /// </summary>
        public static readonly OPCode Update = Create(2);

        /// <summary>
        /// Inserts a new Register DTO representation into the underlying data model.
        /// </summary>
        public static readonly OPCode Insert = Create(3);

        /// <summary>
        /// Deletes an Register DTO representation from the data model.
        /// </summary>
        public static readonly OPCode Delete = Create(4);
    }
}
