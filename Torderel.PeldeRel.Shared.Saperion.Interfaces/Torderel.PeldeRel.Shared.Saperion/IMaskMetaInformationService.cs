/*
 * What the definition of an archive mask says about a field: whether it has a fixed preset, and
 * which.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskMetaInformationService
    {
        bool FieldHasFixedPreset(IMask nativeMask, string fieldName);

        string GetFixedPresetFromField(IMask nativeMask, string fieldName);
    }
}
