namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    /// <summary>
    ///     Describes the origin of a change to an element of a tree representing a (self-defined) hierarchy.
    /// </summary>
    public enum ChangeReason
    {
        /// <summary>
        ///     The tree view has been initialized. Detached from the changes within the user interface.
        /// </summary>
        None,

        /// <summary>
        ///     A user has done an interaction.
        /// </summary>
        User,

        /// <summary>
        ///     A client has been selected.
        /// </summary>
        Client,

        /// <summary>
        ///     An order has been selected.
        /// </summary>
        Assignment,

        /// <summary>
        ///     A law file has been selected.
        /// </summary>
        Lawfile,
        /// <summary>
        ///     A company has been selected.
        /// </summary>
        Company,

        /// <summary>
        ///     The current tree node that should be initialized with the given data.
        /// </summary>
        InitializeWithData,

        /// <summary>
        ///     The current tree node that should be initialized with a fixed value.
        /// </summary>
        InitializeWithFixedValue,

        /// <summary>
        ///     Because of EO Classic Filing.
        /// </summary>
        EoClassicFiling
    }
}
