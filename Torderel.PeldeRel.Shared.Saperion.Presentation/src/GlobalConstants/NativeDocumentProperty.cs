namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    /// <summary>
    ///     This namespace contains all constants which are used for the native properties of a structural document.
    /// </summary>
    public static class NativeDocumentProperty
    {
        #region Methods

        /// <summary>
        ///     Defines the constant for a property which should contain the serialized application context.
        /// </summary>
        public const string
            SerializedContainerName = "DvApplicationContext";

        #endregion
    }
}
