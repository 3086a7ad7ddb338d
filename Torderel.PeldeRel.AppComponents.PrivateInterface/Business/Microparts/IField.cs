/*
 * IField of the app components.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Describes one multi-index field: a physical and a display name, the control type, the
    /// backend value type, and input settings such as mask, chars, length, format string and format
    /// type.
    /// </summary>
    public interface IField
    {
        string PhysicalName { get; set; }
        string DisplayName { get; set; }
        MultiIndexControlType ControlType { get; set; }
        /// <summary>
        /// A single string, not a collection.
        /// </summary>
        string ValueList { get; set; }
        bool ValidateOnLeave { get; set; }
        string BackendValueType { get; set; }
        string FormatString { get; set; }
        string InputMask { get; set; }
        string InputChars { get; set; }
        int InputLength { get; set; }
        string FormatType { get; set; }
        /// <summary>
        /// The hint is given by two keys, a resource key and a handler key, not by text.
        /// </summary>
        string HintResourceKey { get; set; }
        string HintResourceHandlerKey { get; set; }
    }
}
