/*
 * Formats what a user typed into a number field of an archive mask (order, register and case-file
 * numbers) the way the field keeps it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDmsInputFormatterService
    {
        string FormatValueByField(string fieldName, string fieldValue);
    }
}
