/*
 * Fills the values an archive mask lacks when it opens: the temporary subject from the format rule.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskSemanticInitialValuesCorrection
    {
        void InitializeTemporaryTopic(IMask nativeMask);
    }
}
