using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// The module <see cref="SharedLayerDataComponent.Module.ConnectionHandler" />
    /// defines the infrastructure layer codes for the shared framework.
    /// </summary>
    public sealed class ConnectionHandlerModule : SharedLayerDataComponent
    {
        /// <summary>
        /// The <see cref="SharedLayerDataComponent.Module" /> that these codes are defined under.
        /// </summary>
        private const Module MODULE = Module.ConnectionHandler;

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
        /// The ConnectionHandler is instantiated.
        /// </summary>
        public static readonly OPCode ConnectionHandler = Create(1);

        /// <summary>
        /// The ConnectionHandler is disposed and the open SqlConnection is closed.
        /// </summary>
        public static readonly OPCode Dispose = Create(2);

        /// <summary>
        /// The SqlConnection opens a transaction.
        /// </summary>
        public static readonly OPCode BeginTransaction = Create(3);

        /// <summary>
        /// The SqlConnection commited a transaction.
        /// </summary>
        public static readonly OPCode CommitTransaction = Create(4);

        /// <summary>
        /// The SqlConnection rolled its transaction back.
        /// </summary>
        public static readonly OPCode RollbackTransaction = Create(5);

        /// <summary>
        /// The SqlConnection closes.
        /// </summary>
        public static readonly OPCode CloseSqlConnection = Create(6);

        /// <summary>
        /// The SqlConnections savepoint gets set.
        /// </summary>
        public static readonly OPCode CreatingSavePoint = Create(7);

    }
}
