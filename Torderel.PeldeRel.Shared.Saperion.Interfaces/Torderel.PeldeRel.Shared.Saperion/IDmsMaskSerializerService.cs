/*
 * Reads the definition of an archive mask into the program's model of it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDmsMaskSerializerService
    {
        PeldeRelMaskModel SerializeMaskInformation(IMask nativeMask);
    }
}
