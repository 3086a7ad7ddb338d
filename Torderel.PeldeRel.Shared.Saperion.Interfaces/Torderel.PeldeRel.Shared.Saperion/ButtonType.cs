/*
 * The kind of a button of an archive mask, as the client numbers it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum ButtonType
    {
    }
}
