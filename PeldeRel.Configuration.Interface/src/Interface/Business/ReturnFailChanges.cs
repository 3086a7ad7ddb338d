namespace PeldeRel.Configuration.Interface.Business
{
    /// <summary>
    /// Represents a return for failed changes to by stored in backend.
    /// </summary>
    public sealed class ReturnFailChanges : IReturnFailChanges
    {
        #region Properties

        /// <summary>
        /// Returns a <see cref="string"/> representing the DokuNr of the failed change.
        /// </summary>
        public string DokuNr { get; set; }

        /// <summary>
        /// Returns the <see cref="ErrorType"/> of the failed change.
        /// </summary>
        public ErrorType Error { get; set; }

        /// <summary>
        /// Returns a <see cref="string"/> representing the reason why the change failed.
        /// </summary>
        public string Ursache { get; set; }

        /// <summary>
        /// Returns a <see cref="string"/> containing further information related to the failed change.
        /// </summary>
        public string Info{ get; set; }
        #endregion

    }
}
