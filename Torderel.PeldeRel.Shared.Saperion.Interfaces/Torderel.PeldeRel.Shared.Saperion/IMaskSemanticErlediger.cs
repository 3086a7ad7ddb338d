/*
 * Presets the responsible employee (Erlediger) of an archive mask from case file, order, folder,
 * client or the logged-in user, and checks the format rule of that field.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskSemanticErlediger
    {
        void PerformErledigerSemantic(object saperionMask, int currentControlId);

        void SetContextContainer(IContextContainer contextContainer);

        bool CheckErledigerFormatRule(IMask nativeMask);
    }
}
