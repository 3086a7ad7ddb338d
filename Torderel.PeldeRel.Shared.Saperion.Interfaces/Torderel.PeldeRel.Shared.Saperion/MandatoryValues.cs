/*
 * Whether an input field of an archive mask must be filled, as the client numbers it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum MandatoryValues
    {
    }
}
