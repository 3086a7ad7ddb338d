/*
 * The definition of an index field of an archive table (DDC field): type, length, flags and lookup table.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDdcField
    {
        bool HasLookupTable { get; }
        bool IsIndex { get; }
        bool IsMandatory { get; }
        bool IsMultiValue { get; }
        bool IsUnique { get; }
        int Length { get; }
        string LookupTableDef { get; }
        string LookupTableField { get; }
        bool LookupTablesDirect { get; }
        string LookupTableMask { get; }
        string MultiValueSeparators { get; }
        string Name { get; }
        int Type { get; }
        string TypeText { get; }
    }
}
