/*
 * A field of the multi-index dialog: an index field of the archive with its physical and display
 * name, how it is entered (control type, value list, format, input mask, allowed characters and
 * length, validation when the field is left), how its value is stored (backend value type), its
 * hint, and the field handler that edits it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexField
    {
        public string PhysicalName { get; set; }

        public string DisplayName { get; set; }

        public MultiIndexControlType ControlType { get; set; }

        public string ValueList { get; set; }

        public bool ValidateOnLeave { get; set; }

        public string BackendValueType { get; set; }

        public string FormatString { get; set; }

        public string FormatType { get; set; }

        public string InputMask { get; set; }

        public string InputChars { get; set; }

        public int InputLength { get; set; }

        public string Hint { get; set; }

        public MultiIndexFieldHandler FieldHandler { get; set; }
    }
}
