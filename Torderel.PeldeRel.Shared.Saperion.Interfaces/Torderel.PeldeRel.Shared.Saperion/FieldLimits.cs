/*
 * The limits of an input field of an archive mask, as the client numbers them.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum FieldLimits
    {
    }
}
