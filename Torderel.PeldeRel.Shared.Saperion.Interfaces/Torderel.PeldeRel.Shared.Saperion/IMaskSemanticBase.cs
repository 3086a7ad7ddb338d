/*
 * A mask semantic: fills the fields of an archive mask that depend on the field (the context)
 * that changed, from the master data. Implementations are told apart by the service argument
 * ("Client_MaskSemantic", "Lawfile_MaskSemantic" ...).
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskSemanticBase
    {
        void Execute(string sourceField, IMask nativeMask);
    }
}
