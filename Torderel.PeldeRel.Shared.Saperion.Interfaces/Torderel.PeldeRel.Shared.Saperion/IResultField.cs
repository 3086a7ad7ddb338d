/*
 * A result field of a table input control of an archive mask.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IResultField
    {
        string Name { get; }
        int Sort { get; }
        string Field { get; }
    }
}
