/*
 * A field of the multi-index dialog with the value the user entered or chose: the value as text
 * (Value) or as object (ValueObject), the data row or filing-plan item it was chosen from, and
 * whether the field is hidden (set by its handler, such as an id beside a name).
 */
using System;
using System.Data;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexValueField : MultiIndexField
    {
        public MultiIndexValueField()
        {
        }

        /// <summary>A value field for the field, with its settings.</summary>
        public MultiIndexValueField(MultiIndexField field)
        {
            if (field == null)
                throw new ArgumentNullException(nameof(field));
            PhysicalName = field.PhysicalName;
            DisplayName = field.DisplayName;
            ControlType = field.ControlType;
            ValueList = field.ValueList;
            ValidateOnLeave = field.ValidateOnLeave;
            BackendValueType = field.BackendValueType;
            FormatString = field.FormatString;
            FormatType = field.FormatType;
            InputMask = field.InputMask;
            InputChars = field.InputChars;
            InputLength = field.InputLength;
            Hint = field.Hint;
            FieldHandler = field.FieldHandler;
        }

        public string Value { get; set; }

        public object ValueObject { get; set; }

        public DataRow DataObject { get; set; }

        public MultiIndexHierarchicalDataItem HierarchicalDataObject { get; set; }

        public bool Hidden { get; set; }

        /// <summary>The value to store: the text, else the object's text.</summary>
        public string GetCurrentValue()
        {
            if (!string.IsNullOrEmpty(Value))
                return Value;
            return ValueObject?.ToString();
        }
    }
}
