/*
 * The kind of a control of an archive mask, as the client numbers it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum ControlFieldTypes
    {
        ControlfieldEntry = 1,
        Control = 2,
        Outlinerfield = 3,
        Tableinput = 4
    }
}
