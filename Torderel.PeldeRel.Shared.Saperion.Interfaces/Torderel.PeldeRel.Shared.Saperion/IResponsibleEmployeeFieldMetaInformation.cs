/*
 * The fixed preset of the responsible-employee field of an archive mask, as its definition gives it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IResponsibleEmployeeFieldMetaInformation
    {
        string ResponsibleEmployeePreset(IMask nativeMask);

        bool ResponsibleEmployeeHasPreset(IMask nativeMask);
    }
}
