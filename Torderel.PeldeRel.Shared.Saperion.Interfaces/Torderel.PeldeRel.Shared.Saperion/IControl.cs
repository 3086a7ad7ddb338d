/*
 * A control of an archive mask (input field, button, outliner or table input): position, state, value.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    /// <summary>
    /// Settable state of the control (Enabled, Visible, Value, Mandatory, SaveContent, Left, Top,
    /// Width, Height and HWnd) sits beside read-only description: IdNr, Name, Type as a
    /// ControlFieldTypes value from 1 for an entry field to 4 for a table input, ButtonType, Limit,
    /// and the OlLevels and ResultFields collections.
    /// </summary>
    public interface IControl
    {
        string BitmapPath { get; }
        ButtonType ButtonType { get; }
        bool Enabled { get; set; }
        int Height { get; set; }
        int HWnd { get; set; }
        int IdNr { get; }
        int Left { get; set; }
        int Levels { get; }
        FieldLimits Limit { get; }
        MandatoryValues Mandatory { get; set; }
        string Name { get; }
        ISaperionCollection OlLevels { get; }
        bool PersistentVariable { get; }
        ISaperionCollection ResultFields { get; }
        bool SaveContent { get; set; }
        int Top { get; set; }
        ControlFieldTypes Type { get; }
        string Value { get; set; }
        bool Variable { get; }
        bool Visible { get; set; }
        int Width { get; set; }
    }
}
