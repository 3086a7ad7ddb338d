/*
 * How the multi-index dialog lets the user enter a field: as text, by choosing from a list, by a
 * date, or by a check box.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public enum MultiIndexControlType
    {
        TextBox,
        ComboBox,
        DateTimePicker,
        CheckBox
    }
}
