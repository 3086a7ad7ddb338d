/*
 * Stand-in for the editor kind of a host grid column (Torderel.Framework.Windows.Controls
 * .GridColumnStyle).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum GridColumnStyle
    {
        Default,
        DateEditor,
        DateTimeEditor,
        TimeEditor,
        CurrencyEditor,
        Image,
        ReadOnly,
        InputDate,
        Currency,
        Alert,
        InputTime,
        InputDateTime,
        ComboBox
    }
}
