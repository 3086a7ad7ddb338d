#region


#endregion

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    /// <summary>
    ///     This namespace contains additional arguments of business related interface types
    ///     which are not defined by the DIF specification.
    /// </summary>
    public static class InterfaceTypeArguments
    {
        /// <summary>
        ///     Runtime semantics which are defined as additional interface type arguments.
        /// </summary>
        public static class MaskSemantics
        {
            /// <summary>
            ///   Constant for Client mask.
            /// </summary>
            public const string Client = "Client_MaskSemantic";
            /// <summary>
            ///   Constant for Order mask.
            /// </summary>
            public const string Order = "Order_MaskSemantic";
            /// <summary>
            ///   Constant for Lawfile mask.
            /// </summary>
            public const string Lawfile = "Lawfile_MaskSemantic";
            /// <summary>
            ///   Constant for Company structure.
            /// </summary>
            public const string CompanyStructure = "CompanyStructure_MaskSemantic";
            /// <summary>
            ///   Constant for Extended Topic.
            /// </summary>
            public const string ExtendedTopic = "ExtendedTopic_MaskSemantic";
            /// <summary>
            ///   Constant for Area.
            /// </summary>
            public const string Area = "Area_MaskSemantic";
            /// <summary>
            ///   Constant for Folder.
            /// </summary>
            public const string Folder = "Folder_MaskSemantic";
            /// <summary>
            ///   Constant for Register.
            /// </summary>
            public const string Register = "Register_MaskSemantic";
            /// <summary>
            ///   Constant for Inbound Communication.
            /// </summary>
            public const string InboundCommunication = "InboundCommunication_MaskSemantic";
            /// <summary>
            ///   Constant for outbound communication.
            /// </summary>
            public const string OutboundCommunication = "OutboundCommunication_MaskSemantic";
            /// <summary>
            ///   Constant for format rule.
            /// </summary>
            public const string FormatRule = "FormatRule_MaskSemantic";
        }
    }
}
